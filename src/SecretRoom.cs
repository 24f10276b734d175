using UnityEngine;

/// <summary>
/// A trigger in the level's secret room.
/// </summary>
public class SecretRoom : MonoBehaviour
{
	private void OnTriggerEnter(Collider other)
	{
		if (other.GetComponentInParent<Player>() != null)
		{
			MeventDispatcher<Mevent>.Instance.Dispatch(new Mevent(Mevent.MeventType.SecretRoom));
		}
	}
}
