/*
 * Loads saved progress as JSON from PlayerPrefs in Awake, under a key that includes the data
 * format version. It writes the data back when it is marked dirty, checked every five seconds, and
 * also on pause and quit. A completed mission records the player's position and adds the pallet's
 * score, then marks the data dirty. It registers itself with Dependencies so others reach
 * SavedData through it.
 */
using System;
using LitJson;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class Persistent : MonoBehaviour, IMeventListener<Mevent>
{
	public SavedData SavedData { get; private set; }
	public TimeTrialPathId TimeTrialPath { get; set; }
	
	void Awake()
	{
		Dependencies.Set<Persistent>(this);
		
		SavedData = new SavedData();
		// The key follows DataFormatVersion, so version 2 reads and writes "json2" and ignores
		// data stored under other versions.
		string json = PlayerPrefs.GetString("json" + SavedData.DataFormatVersion);
		if(json != null)
		{
			Debug.Log(json, this);
			var data = JsonMapper.ToObject<SavedData>(json);
			if(data != null)
			{
				SavedData = data;
			}
		}

		TimeTrialPath = TimeTrialPathId.None;
		
		Dirty = false;
	}

	/// <summary>
	/// Only settable from outside; setting it true makes the next five-second check save the data.
	/// </summary>
	public bool Dirty { private get; set; }

	IEnumerator Start()
	{
		MeventDispatcher<Mevent>.Instance.AddListener(this);
		
		// The loop ends once the GameObject is destroyed.
		while(gameObject)
		{
			if (Dirty)
			{
				Save();
			}

			yield return new WaitForSeconds(5f);
		}
	}

	void OnDestroy()
	{
		MeventDispatcher<Mevent>.Instance.RemoveListener(this);
	}

	public void Save()
	{

		Debug.Log("Saving Persistent");

		PlayerPrefs.SetString("json" + SavedData.DataFormatVersion, JsonMapper.ToJson(SavedData));
		PlayerPrefs.Save();
		Dirty = false;
	}

	public string TransformToString(Transform t)
	{
		return t.position.x + "|" + t.position.y + "|" + t.position.z +
			"|" + t.rotation.x + "|" + t.rotation.y + "|" + t.rotation.z + "|" + t.rotation.w + "|";
	}

	public void ClearSavedData()
	{
		// Deletes every PlayerPrefs key, not just this data, then saves fresh defaults.
		PlayerPrefs.DeleteAll();
		SavedData = new SavedData();
		Save();
	}


	void OnApplicationQuit()
	{
		Save();
	}

	void OnApplicationPause(bool pauseStatus)
	{
		// Saves on both pausing and resuming, since pauseStatus is not checked.
		Save();
	}
	
	public void OnMevent(Mevent mevent)
	{
		if(mevent.Type == Mevent.MeventType.MissionCompleted)
		{
			// Only x and z are kept, so the position is restored at height 0.
			SavedData.SetLastPos(Dependencies.Get<Player>().transform.position);

			ScoreCalculator calc = new ScoreCalculator(mevent.Pallet);
			SavedData.Score += calc.TotalScore;
			Dirty = true;
		}
	}
}
