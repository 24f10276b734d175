/*
 * Sets the engine's pitch and volume from the forklift's average wheel RPM, and plays a reverse
 * beep while the RPM is below ReversalLimit. Both sources stop while sound effects are off in the
 * saved data.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class EngineAudio : MonoBehaviour
{

	public devm.ForkliftController Forklift;
	public AudioSource EngineSource;
	public AudioSource ReverseBeepSource;

	[SerializeField]
	private float AvgRPM;
	public float ReversalLimit = -1.0f;

	private Persistent pers;


	// Use this for initialization
	void Start()
	{
		pers = Dependencies.Get<Persistent>();
	}

	// Update is called once per frame
	void Update()
	{
		if (!pers.SavedData.SfxEnabled)
		{
			ReverseBeepSource.Stop();
			EngineSource.Stop();
			return;
		}

		if (!EngineSource.isPlaying)
		{
			// Restarting from low pitch and silence lets the easing below fade the engine in.
			EngineSource.pitch = 0.1f;
			EngineSource.volume = 0.0f;

			EngineSource.Play();
		}

		AvgRPM = Forklift.AvgWheelRPM;
		// For example, 500 RPM gives pitch 1.5 and volume 0.7 (1.0 clamped down). Pitch always
		// stays within 0.15..2.5.
		float targetPitch = Mathf.Clamp(Mathf.Abs(AvgRPM / 1000f) + 1f, 0.15f, 2.5f);
		float targetVolume = Mathf.Clamp(Mathf.Abs(AvgRPM / 500f), 0f, 0.7f);

		// The target volume is zero while timeScale is 0, so the engine fades out.
		targetVolume *= Time.timeScale;

		// Unscaled time keeps the fade running even while timeScale is 0.
		EngineSource.pitch = Mathf.Lerp(EngineSource.pitch, targetPitch, Time.unscaledDeltaTime*5f);
		EngineSource.volume = Mathf.Lerp(EngineSource.volume, targetVolume, Time.unscaledDeltaTime*5f);

		if (AvgRPM < ReversalLimit)
		{
			if (!ReverseBeepSource.isPlaying)
			{
				ReverseBeepSource.Play();
			}
		}
		else
		{
			if (ReverseBeepSource.isPlaying)
			{
				ReverseBeepSource.Stop();
			}
		}
	}
}
