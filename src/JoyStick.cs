/*
 * Touch lever that tilts with a vertical finger drag. A touch that begins on its collider, as seen
 * through the parent camera, becomes the tracked finger, and its drag sets a clamped angle. Power
 * exposes that angle as a value from -1 to 1 with a dead zone.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Random = UnityEngine.Random;

[RequireComponent(typeof(Collider))]
public class JoyStick : BaseController
{
	public float AngleMul = 5.0f;
	public float AngleLimits = 80.0f;

	private Camera guiCamera;
	private new Collider collider;
	private float angle = 0.0f;

	private Vector3 fingerDownAt;

	public float Power
	{
		get
		{
			float power = angle / AngleLimits;

			// Dead zone: with AngleLimits 80, any angle under 20 degrees gives 0; e.g. 15 gives
			// 0.1875, which is zeroed.
			if (Mathf.Abs(power) < 0.25f)
			{
				power = 0.0f;
			}

			return power;
		}
	}
	
	protected override void Start()
	{
		base.Start();
		guiCamera = GetComponentInParent<Camera>();
		collider = GetComponent<Collider>();
		angle = 0.0f;

		fingerId = -1;
	}

	public float OverrideAngle
	{
		set { angle = value; }
	}

	private void Update()
	{
		if (ControlsAllowed)
		{
			for (int i = 0; i < touchInput.TouchCount; i++)
			{
				var touchPoint = touchInput.Touches[i];

				if (touchPoint.Phase == TouchPhase.Began)
				{
					Ray ray = guiCamera.ScreenPointToRay(touchPoint.Position);
					RaycastHit hit;

					if (collider.Raycast(ray, out hit, 100.0f))
					{
						fingerId = touchPoint.FingerId;
						fingerDownAt = touchPoint.Position;
					}
				}
				else if (touchPoint.FingerId == fingerId)
				{
					// Any phase of the tracked finger other than Began, including Ended, updates
					// the angle before the finger is released below.
					var curPos = (Vector3)touchPoint.Position;
					var diff = curPos - fingerDownAt;
					// Drag is measured in percent of the screen's height, so the same drag fraction
					// gives the same angle on any resolution; e.g. a tenth of the screen with
					// AngleMul 5 gives 50 degrees.
					angle = diff.y / Screen.height * 100.0f;
					angle *= AngleMul;
					angle = Mathf.Clamp(angle, -AngleLimits, AngleLimits);
				}

				if (touchPoint.Phase == TouchPhase.Ended && touchPoint.FingerId == fingerId)
				{
					fingerId = -1;
				}
			}
		}
		else
		{
			fingerId = -1;
		}
		
		if (fingerId == -1)
		{
			// With no tracked finger, the lever loses a quarter of its angle each frame, so its
			// return speed depends on the frame rate.
			angle *= 0.75f;
		}

		transform.localRotation = Quaternion.Euler(angle, 0.0f, 0.0f);
	}
}
