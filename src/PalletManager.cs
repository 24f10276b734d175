using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Gives out the missions of a normal level: one pallet to bring to one delivery zone at a time.
/// </summary>
public class PalletManager : MonoBehaviour
{
	public PalletMap PalletMap;
	public List<Transform> SpawnPoints;
	public List<Collider> DeliveryZones;
	public float NextMissionDelay = 2.0f;

	private bool hasMission;
	private Pallet pallet;
	// The zone of the mission in progress; null once it is delivered or destroyed.
	private Collider zone;

	private void Awake()
	{
		Dependencies.Set(this);

		// Zones stay hidden until a mission shows its own, so all of them in a time trial. Done
		// here since Start waits while the tutorial keeps this disabled.
		foreach (Collider deliveryZone in DeliveryZones)
		{
			deliveryZone.gameObject.SetActive(false);
		}
	}

	private void Update()
	{
		if (!hasMission && Dependencies.Get<Persistent>().TimeTrialPath == TimeTrialPathId.None)
		{
			StartMission();
		}
	}

	private void StartMission()
	{
		hasMission = true;

		if (pallet != null)
		{
			Destroy(pallet.gameObject);
		}

		var type = (PalletMap.PalletType)Random.Range(0, System.Enum.GetValues(typeof(PalletMap.PalletType)).Length);
		Transform spawnPoint = SpawnPoints[Random.Range(0, SpawnPoints.Count)];

		GameObject go = Instantiate(PalletMap.Get(type));
		go.transform.position = spawnPoint.position;
		go.transform.rotation = spawnPoint.rotation;
		pallet = go.GetComponent<Pallet>();
		pallet.PalletType = type;

		zone = DeliveryZones[Random.Range(0, DeliveryZones.Count)];
		foreach (Collider deliveryZone in DeliveryZones)
		{
			deliveryZone.gameObject.SetActive(deliveryZone == zone);
		}

		MeventDispatcher<Mevent>.Instance.Dispatch(new Mevent(Mevent.MeventType.NewMission) { Pallet = pallet });
	}

	public void PalletEntered(Pallet enteredPallet, Collider trigger)
	{
		if (enteredPallet != pallet || trigger != zone)
		{
			return;
		}

		zone = null;
		pallet.StopTimer();

		SavedData savedData = Dependencies.Get<Persistent>().SavedData;
		savedData.PalletsDelivered += 1;
		Dependencies.Get<SocialWrapper>().PalletsDelivered(savedData.PalletsDelivered);
		Dependencies.Get<TrackingWrapper>().LogEventPalletDelivered();

		// Persistent adds the pallet's score while MissionCompleted goes out.
		int nextRankScore;
		RankConfig nextRank = Promotions.GetNextRank(out nextRankScore);

		MeventDispatcher<Mevent>.Instance.Dispatch(new Mevent(Mevent.MeventType.MissionCompleted) { Pallet = pallet });

		if (nextRank != null && savedData.Score >= nextRankScore)
		{
			MeventDispatcher<Mevent>.Instance.Dispatch(new Mevent(Mevent.MeventType.NewRank) { Rank = nextRank });
		}

		StartCoroutine(NextMission());
	}

	/// <summary>
	/// Called by the pallet before it destroys itself.
	/// </summary>
	public void PalletDestroyed(Pallet destroyedPallet)
	{
		if (destroyedPallet != pallet || zone == null)
		{
			return;
		}

		zone = null;

		Dependencies.Get<TrackingWrapper>().LogEventPalletDestroyed();
		MeventDispatcher<Mevent>.Instance.Dispatch(new Mevent(Mevent.MeventType.PalletDestroyed) { Pallet = pallet });

		StartCoroutine(NextMission());
	}

	private IEnumerator NextMission()
	{
		yield return new WaitForSeconds(NextMissionDelay);

		hasMission = false;
	}
}
