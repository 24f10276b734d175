/*
 * Plays sound effects by ID through a single AudioSource, using a lookup table built in Awake from
 * the inspector list. Every play is skipped when the saved SfxEnabled setting is off.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AudioPlayer : MonoBehaviour {

    public enum ID {
        Button,
        CheckpointReached,
        PalletDelivered,
        AchievementCompleted,
        TimeTrialComplete,
    }

    [Serializable]
    public class SfxData {
        public ID Id;
        public AudioClip Clip;
        public float Volume = 1f;
    }

    public List<SfxData> SfxDatas;

    private Dictionary<ID, SfxData> sfxMap;

    private AudioSource source;
    /// <summary>
    /// Fetched in Start, after other objects have registered in Awake.
    /// </summary>
    private Persistent pers;

    void Awake() {
        Dependencies.Set<AudioPlayer>(this);
        source = GetComponent<AudioSource>();
        sfxMap = new Dictionary<ID, SfxData>();
        foreach (var sfx in SfxDatas) {
            // With duplicate Ids in SfxDatas, the later entry overwrites the earlier one.
            sfxMap[sfx.Id] = sfx;
        }
    }

    void Start() {
        pers = Dependencies.Get<Persistent>();
    }

    public void Play(AudioClip audio, float volume) {

        if (!pers.SavedData.SfxEnabled) {
            return;
        }

        // PlayOneShot lets effects overlap on the one source.
        source.PlayOneShot(audio, volume);
    }

    public void Play(ID id) {
        SfxData data;
        if (sfxMap.TryGetValue(id, out data)) {
            Play(data.Clip, data.Volume);
        }
        else {
            // An unmapped ID only logs a warning and plays nothing.
            Debug.LogWarning("Sfx not found: " + id);
        }
    }
}
