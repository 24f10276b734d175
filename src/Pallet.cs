using UnityEngine;

/// <summary>
/// A pallet to deliver: it takes damage from hard hits and times how long it takes from the
/// first touch of the fork.
/// </summary>
public class Pallet : MonoBehaviour
{
	public PalletMap.PalletType PalletType;
	public Transform VisualCenter;

	public float DamageThreshold = 5.0f;
	public float DamageMul = 2.0f;

	public float Damage;
	public float TimeSinceFirstForked;

	private bool forked;
	private bool delivered;

	public void StopTimer()
	{
		delivered = true;
	}

	private void Update()
	{
		if (forked && !delivered)
		{
			TimeSinceFirstForked += Time.deltaTime;
		}
	}

	private void OnCollisionEnter(Collision c)
	{
		// With the defaults a hit of 30 gives 50 damage, which leaves no score and breaks it.
		float excess = c.relativeVelocity.magnitude - DamageThreshold;
		if (excess > 0.0f)
		{
			Damage += excess * DamageMul;

			if (new ScoreCalculator(this).DamageReduction >= ScoreCalculator.MaxPalletScore)
			{
				Dependencies.Get<PalletManager>().PalletDestroyed(this);
				Destroy(gameObject);
				return;
			}
		}

		if (c.collider.CompareTag("Fork"))
		{
			forked = true;
			MeventDispatcher<Mevent>.Instance.Dispatch(new Mevent(Mevent.MeventType.PalletForked) { Pallet = this });
		}
	}

	private void OnCollisionExit(Collision c)
	{
		if (c.collider.CompareTag("Fork"))
		{
			MeventDispatcher<Mevent>.Instance.Dispatch(new Mevent(Mevent.MeventType.PalletDrop) { Pallet = this });
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		Dependencies.Get<PalletManager>().PalletEntered(this, other);
	}
}
