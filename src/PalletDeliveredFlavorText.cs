/*
 * Shows a coloured phrase for a pallet delivery and plays the phrase's audio 0.25 s after the
 * delivery sound.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PalletDeliveredFlavorText : MonoBehaviour
{
	[Serializable]
	public class PhraseData
	{
		public string Text;
		public AudioClip Audio;
	}
	
	public List<Color> Colors = new List<Color>();
	public List<PhraseData> Phrases = new List<PhraseData>();

	private void GetPhrase(out PhraseData phrase, out Color color)
	{
		int palletsDelivered = Dependencies.Get<Persistent>().SavedData.PalletsDelivered;
		int colorIndex = 0;
		int phraseIndex = 0;
		
		// Shifted so that a count of 1 uses index 0; a count of 0 is clamped to 0 as well.
		palletsDelivered -= 1;

		if (palletsDelivered < 0)
		{
			palletsDelivered = 0;
		}
		
		// Phrases are used in order until they run out, with colors cycling; e.g. 5 phrases, 3
		// colors and a count of 4 give phrase 3 and color 0, while any count of 6 or more picks
		// both at random.
		if (palletsDelivered < Phrases.Count)
		{
			colorIndex = palletsDelivered % Colors.Count;
			phraseIndex = palletsDelivered;
		}
		else
		{
			colorIndex = UnityEngine.Random.Range(0, Colors.Count);
			phraseIndex = UnityEngine.Random.Range(0, Phrases.Count);
		}

		phrase = Phrases[phraseIndex];
		color = Colors[colorIndex];
	}

	private IEnumerator Start()
	{
		Text text = GetComponentInChildren<Text>();

		PhraseData phrase;
		Color color;
		
		GetPhrase(out phrase, out color);
		text.color = color;
		text.text = phrase.Text;
		
		Dependencies.Get<AudioPlayer>().Play(AudioPlayer.ID.PalletDelivered);
		
		yield return new WaitForSeconds(0.25f);
		
		Dependencies.Get<AudioPlayer>().Play(phrase.Audio, 0.5f);
	}
}
