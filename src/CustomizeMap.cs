/*
 * Maps each customizable part to a GameObject through the devm.ObjectMap base, and lists the parts
 * that can be chosen for each customization slot. Awake registers this map with Dependencies
 * before running the base Awake.
 */
using UnityEngine;

public class CustomizeMap : devm.ObjectMap<Customizables, GameObject> {

	void Awake ()
	{
		Dependencies.Set<CustomizeMap>(this);

		base.Awake();
	}

	/// <summary>
	/// Returns the customization options for a given position.
	/// </summary>
	public static Customizables[] OptionsForPosition(CustomizablePosition pos)
	{
		// Each call builds a new array, so callers may change it without affecting later results.
		switch(pos)
		{
			case CustomizablePosition.Hat:			return new Customizables[] { Customizables.HardHat, Customizables.Sombrero, Customizables.FruitHat, Customizables.McHelmet  };
			case CustomizablePosition.Spoiler:		return new Customizables[] { Customizables.NoSpoiler, Customizables.SportSpoiler, Customizables.MassiveSpoiler  };
			case CustomizablePosition.Fork:			return new Customizables[] { Customizables.StandardForks };
			case CustomizablePosition.Decals:		return new Customizables[] { Customizables.NoDecals, Customizables.FlamesDecals, Customizables.RainbowDecals };

			// Any other slot gets an empty array rather than null.
			default: return new Customizables[]{};
		};
	}


}
