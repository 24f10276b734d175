/*
 * At Start, plays one AudioPlayer sound, waiting Delay seconds first if Delay is positive; does
 * nothing when PlayOnStart is off.
 */
using UnityEngine;
using System.Collections;

public class PlayAudio : MonoBehaviour {

	public AudioPlayer.ID Id;
	public float Delay;
	public bool PlayOnStart = true;

	// Use this for initialization
	IEnumerator Start () {

		if(PlayOnStart) {
			if(Delay > 0) {
				yield return new WaitForSeconds(Delay);
			}

			Dependencies.Get<AudioPlayer>().Play(Id);
		}
	}
}
