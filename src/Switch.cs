using UnityEngine;

/// <summary>
/// Two-way switch: a tap on the collider flips Status, which is the saved fork lever reversal.
/// </summary>
[RequireComponent(typeof(Collider))]
public class Switch : BaseController
{
	public Transform Lever;

	private Camera guiCamera;
	private new Collider collider;

	public bool Status
	{
		// Read through Dependencies each time, since Instructions asks before this Start runs.
		get { return Dependencies.Get<Persistent>().SavedData.Settings.ForkElevationReversal > 0.0; }
		set { Dependencies.Get<Persistent>().SavedData.Settings.ForkElevationReversal = value ? 1.0 : -1.0; }
	}

	private void Awake()
	{
		guiCamera = GetComponentInParent<Camera>();
		collider = GetComponent<Collider>();

		if (Lever == null)
		{
			Lever = transform;
		}
	}

	protected override void Start()
	{
		base.Start();
		UpdateAngle();
	}

	private void Update()
	{
		if (!ControlsAllowed)
		{
			return;
		}

		for (int i = 0; i < touchInput.TouchCount; i++)
		{
			var touchPoint = touchInput.Touches[i];
			RaycastHit hit;

			if (touchPoint.Phase == TouchPhase.Began && collider.Raycast(guiCamera.ScreenPointToRay(touchPoint.Position), out hit, 100.0f))
			{
				Status = !Status;
				Dependencies.Get<Persistent>().Dirty = true;
				UpdateAngle();
			}
		}
	}

	public void UpdateAngle()
	{
		Lever.localRotation = Quaternion.Euler(Status ? 30.0f : -30.0f, 0.0f, 0.0f);
	}
}
