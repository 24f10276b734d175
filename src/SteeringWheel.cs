using UnityEngine;

/// <summary>
/// Steering wheel control: dragging sideways from a touch started on the collider turns it.
/// </summary>
[RequireComponent(typeof(Collider))]
public class SteeringWheel : BaseController
{
	public float SteeringMul = 4.0f;

	private Camera guiCamera;
	private new Collider collider;

	private Vector2 fingerDownAt;

	/// <summary>
	/// -1 is full left, 1 full right.
	/// </summary>
	public float Steering { get; private set; }

	private void Awake()
	{
		Dependencies.Set(this);
		guiCamera = GetComponentInParent<Camera>();
		collider = GetComponent<Collider>();
	}

	public bool IsTouchOverWheel(Vector2 screenPosition)
	{
		RaycastHit hit;
		return collider.Raycast(guiCamera.ScreenPointToRay(screenPosition), out hit, 100.0f);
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
					if (IsTouchOverWheel(touchPoint.Position))
					{
						fingerId = touchPoint.FingerId;
						fingerDownAt = touchPoint.Position;
					}
				}
				else if (touchPoint.FingerId == fingerId)
				{
					// Drag is measured in screen widths; at the default 4 a quarter of the screen
					// gives full lock.
					float drag = (touchPoint.Position.x - fingerDownAt.x) / Screen.width;
					Steering = Mathf.Clamp(drag * SteeringMul, -1.0f, 1.0f);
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
			// Springs back as the levers do, 25 percent a frame.
			Steering *= 0.75f;
		}

		// Full lock shows as a quarter turn; steering right turns it clockwise.
		transform.localRotation = Quaternion.Euler(0.0f, 0.0f, -90.0f * Steering);
	}
}
