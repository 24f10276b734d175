using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// Texts by key from the English table in Resources/Localization.json, loaded on first use.
/// </summary>
public static class Localization
{
	private static Dictionary<string, string> table;

	/// <summary>
	/// Puts args into {0}, {1}...; an unknown key gives the key back.
	/// </summary>
	public static string Get(string key, params object[] args)
	{
		if (table == null)
		{
			TextAsset asset = Resources.Load<TextAsset>("Localization");
			table = asset != null ? JsonMapper.ToObject<Dictionary<string, string>>(asset.text) : new Dictionary<string, string>();
		}

		string text;
		if (key == null || !table.TryGetValue(key, out text))
		{
			return key;
		}

		return args != null && args.Length > 0 ? string.Format(text, args) : text;
	}
}
