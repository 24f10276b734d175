/*
 * Holds the player progress and options that Persistent writes as JSON: counts, score, best time
 * per time-trial path, purchased products, last position, achievements and customization. Values
 * keyed by an enum are stored under the enum's name as a string.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class SavedData
{
	/// <summary>
	/// A const is not instance data, so the version shows up only in the storage key Persistent
	/// builds.
	/// </summary>
	[NonSerialized]
	public const int DataFormatVersion = 2;


	public enum SocialStatusType
	{
		Unknown,
		Fail,
		Success,
	}
	

	public int PalletsDelivered;
	public int Score;

	public SocialStatusType SocialStatus = SocialStatusType.Unknown;
	
	public Dictionary<string, double> TimeTrialTimes = new Dictionary<string, double>();
	public bool SfxEnabled = true;
	public bool MusicEnabled = true;
	public List<string> IAPProducts = new List<string>();

	public float PosX = 0f;
	public float PosZ = 0f;

	public List<Achievements.AchievementData> AchievementData = new List<Achievements.AchievementData>();
	

	public CustomizeSettings CustomizeSettings = new CustomizeSettings();
	public GameSettings Settings = new GameSettings();

	public float GetTime(TimeTrialPathId path)
	{
		string pathKey = path.ToString();
		if(TimeTrialTimes.ContainsKey(pathKey)) 
		{
			// Times are stored as double and returned as float.
			return (float)TimeTrialTimes[pathKey];
		}

		// -1 means no time has been recorded for the path.
		return -1;
	}
	
	public void SetTime(TimeTrialPathId path, float time)
	{
		TimeTrialTimes[path.ToString()] = time;
	}

	public void SetLastPos(Vector3 pos)
	{
		PosX = pos.x;
		PosZ = pos.z;
	}

	public Vector3 GetLastPos()
	{
		// Height is not stored, so y is always 0.
		return new Vector3(PosX, 0f, PosZ);
	}

	public void AddIAPProduct(ProductId id)
	{
		// Duplicates are skipped, so each product appears only once.
		if (!HasProduct(id))
		{
			IAPProducts.Add(id.ToString());
		}
	}

	public bool HasProduct(ProductId id)
	{
		return IAPProducts.Contains(id.ToString());
	}
}
