/*
 * Plays background music. At Start it fades in to MenuVolume over FadeTime using DOTween. Each
 * frame it starts or stops the source to match the saved music toggle. It registers with
 * Dependencies in Awake and exposes a switch for its low-pass filter.
 */
using UnityEngine;
using DG.Tweening;

[RequireComponent(typeof(AudioSource))]
[RequireComponent(typeof(AudioLowPassFilter))]
public class MusicPlayer : MonoBehaviour
{
	public AudioClip MenuMusic;
	public float MenuVolume = 0.6f;
	public float FadeTime = 0.5f;

	AudioSource music;
	private Persistent pers;

	private AudioLowPassFilter lowPassFilter;

	/// <summary>
	/// Works only after Start has fetched the filter.
	/// </summary>
	public bool LowPassFilter { set { lowPassFilter.enabled = value; } }

	void Awake ()
	{
		Dependencies.Set<MusicPlayer>(this);
	}

	// Use this for initialization
	void Start ()
	{

		music = GetComponent<AudioSource>();
		lowPassFilter = GetComponent<AudioLowPassFilter>();

		pers = Dependencies.Get<Persistent>();

		music.volume = 0f;
		music.DOFade(MenuVolume, FadeTime);
	}
	
	// Update is called once per frame
	void Update () {

		if (pers.SavedData.MusicEnabled && !music.isPlaying) 
		{
			music.Play();
		}
		else if (!pers.SavedData.MusicEnabled && music.isPlaying) 
		{
			music.Stop();
		}

	}
}
