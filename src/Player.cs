using UnityEngine;

/// <summary>
/// The forklift as the cameras and the game see it.
/// </summary>
public class Player : MonoBehaviour
{
	public Transform Fork;
	public Transform ForkTip;

	private bool tippedOver;

	public Vector3 ForkTipPosition
	{
		get { return ForkTip.position; }
	}

	private void Awake()
	{
		Dependencies.Set(this);
	}

	private void Start()
	{
		var persistent = Dependencies.Get<Persistent>();

		// Carries on from the last delivery; the height is not stored, so it keeps its own.
		if (persistent.TimeTrialPath == TimeTrialPathId.None && persistent.SavedData.PalletsDelivered > 0)
		{
			Vector3 pos = persistent.SavedData.GetLastPos();
			pos.y = transform.position.y;
			transform.position = pos;
		}
	}

	private void Update()
	{
		// Lying on its side is over about 70 degrees of tilt; it counts again only once it stood
		// upright, under about 25 degrees.
		if (!tippedOver && transform.up.y < 0.3f)
		{
			tippedOver = true;
			MeventDispatcher<Mevent>.Instance.Dispatch(new Mevent(Mevent.MeventType.ForkliftTipover));
		}
		else if (tippedOver && transform.up.y > 0.9f)
		{
			tippedOver = false;
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		// TimeTrial ignores anything that is not its next checkpoint.
		Dependencies.Get<TimeTrial>().CheckpointEntered(other.transform);
	}
}
