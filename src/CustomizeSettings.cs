/*
 * Stores the chosen part for each customization slot, keyed by the slot's enum name as a string.
 * GetSetting checks the stored choices first, then the defaults the constructor fills in, and
 * finally returns Invalid.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class CustomizeSettings
{
	// [ need public for deserialization :( ]
	public Dictionary<string, Customizables> Settings = new Dictionary<string, Customizables>();
	/// <summary>
	/// Defaults are kept apart from Settings, so they only answer for slots that have no stored
	/// choice.
	/// </summary>
	private Dictionary<string, Customizables> defaultSettings = new Dictionary<string, Customizables>();


	public CustomizeSettings()
	{
		defaultSettings[CustomizablePosition.Hat.ToString()] = Customizables.HardHat;
		defaultSettings[CustomizablePosition.Spoiler.ToString()] = Customizables.NoSpoiler;
		defaultSettings[CustomizablePosition.Fork.ToString()] = Customizables.StandardForks;
		defaultSettings[CustomizablePosition.Decals.ToString()] = Customizables.NoDecals;
	}

	public Customizables GetSetting(CustomizablePosition pos)
	{
		string key = pos.ToString();
		if (Settings.ContainsKey(key))
		{
			return Settings[key];
		}
		if (defaultSettings.ContainsKey(key))
		{
			return defaultSettings[key];
		}

		// Reached only for a slot that has neither a stored choice nor a default.
		return Customizables.Invalid;
	}

	public void SetSetting(CustomizablePosition pos, Customizables partId)
	{
		string key = pos.ToString();
		// Overwrites any earlier choice for the same slot.
		Settings[key] = partId;
	}


}
