/*
 * Plays the Button sound through AudioPlayer whenever the Button on this object is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ButtonTapAudio : MonoBehaviour {

    void Start() {
        GetComponent<Button>().onClick.AddListener(onClick);
    }

    private void onClick() {
        Dependencies.Get<AudioPlayer>().Play(AudioPlayer.ID.Button);
    }
}
