/*
 * Maps each kind of pallet to a GameObject through the devm.ObjectMap base, keyed by the nested
 * PalletType enum.
 */
using UnityEngine;

public class PalletMap : devm.ObjectMap<PalletMap.PalletType, GameObject> {

	public enum PalletType
	{
		Bottles,
		Crate,
		Armchair,
		Cardboard1,
		Cardboard2,
		BottlesLess,
		CrateDouble,
		Forks,
		Barrels,
		CardboardDogs
	}


}
