/*
 * Listens for game events and spawns effects. A destroyed pallet gets a burst at its visual
 * centre, and a completed mission gets a delivery effect that takes over the pallet. A new mission
 * gets a glow marker half a second later, which is removed when the pallet is forked. At most one
 * glow marker is held, in palletFx.
 */
using UnityEngine;
using System.Collections;

public class FXManager : MonoBehaviour, IMeventListener<Mevent>
{
	public GameObject PalletDestroyedPrefab;
	public GameObject PalletDeliveredPrefab;

	public GameObject PalletFxPrefab;
	GameObject palletFx;
	
	void Start()
	{
		MeventDispatcher<Mevent>.Instance.AddListener(this);
	}
	
	void OnDestroy()
	{
		MeventDispatcher<Mevent>.Instance.RemoveListener(this);
	}

	IEnumerator CreatePalletFx(Pallet pallet)
	{
		yield return new WaitForSeconds(0.5f);
		// Removes any marker left over from an earlier mission.
		if (palletFx != null)
		{
			Destroy(palletFx);
		}

		palletFx = Instantiate(PalletFxPrefab);
		// Target is set right after Instantiate, before the glow component's Start copies the
		// target's meshes.
		palletFx.GetComponent<AdvancedGlowEffect>().Target = pallet.transform;
		palletFx.transform.SetParent(pallet.transform, false);
	}

	public void OnMevent(Mevent mevent)
	{
		if(mevent.Type == Mevent.MeventType.PalletDestroyed)
		{
			var pallet = mevent.Pallet;

			var fx = Instantiate(PalletDestroyedPrefab);
			fx.transform.position = pallet.VisualCenter.position;
		}
		else if (mevent.Type == Mevent.MeventType.MissionCompleted)
		{
			StartCoroutine(MisionCompleted(mevent));
		}
		else if (mevent.Type == Mevent.MeventType.PalletForked)
		{
			if(palletFx != null)
			{
				Destroy(palletFx);
			}
		}
		else if (mevent.Type == Mevent.MeventType.NewMission)
		{
			StartCoroutine(CreatePalletFx(mevent.Pallet));
		}
	}

	IEnumerator MisionCompleted(Mevent mevent)
	{
		var pallet = mevent.Pallet;

		// Waits one frame before spawning the effect, and another before moving the pallet under
		// the effect's PalletContainer child.
		yield return null;

		var deliveredFx = Instantiate(PalletDeliveredPrefab);
		deliveredFx.transform.position = pallet.transform.position;

		yield return null;

		pallet.transform.SetParent(deliveredFx.transform.Find("PalletContainer"));
	}
}
