using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class CollisionAudioExtra : MonoBehaviour {
    public AudioSource AudioSource;
    public List<AudioClip> AudioClips;

    public float MagnitudeThreshold = 2f;
    public bool ScaleVolume = true;
    public float VolumeMul = 0.7f;
    public float MagnitudeMax = 4f;

    private Persistent persistent;

    void Start() {
        persistent = Dependencies.Get<Persistent>();
    }

    private void OnCollisionEnter(Collision collision) {

        // persistent may be null so the audio can be played in persistence free scenes (the editor logo scene)
        if ((persistent != null && !persistent.SavedData.SfxEnabled) || !enabled) {
            return;
        }

        // ignore wheels, they have their own system for audio and the effects will play for 10 minutes otherwise
        if (collision.contacts.Length == 0) {
            return;
        }

        var firstContact = collision.contacts[0];
        // Only the first contact decides which of our colliders was hit.
        if (firstContact.thisCollider is WheelCollider) {
            return;
        }

        // Collisions at or below MagnitudeThreshold stay silent.
        if (collision.relativeVelocity.magnitude > MagnitudeThreshold) {
            if (firstContact.thisCollider.tag == "Fork") {
                if (firstContact.normal.y > 0.75f) {
                    // when the thing collided with our top surface play nopping
                    return;
                }
            }

            // The int overload of Range excludes the upper bound, so any clip in the list can be
            // picked.
            var audio = AudioClips[UnityEngine.Random.Range(0, AudioClips.Count)];
            float vol = 1f;

            if (ScaleVolume) {
                var relativeVelocity = collision.relativeVelocity.magnitude;
                // Volume ramps linearly from the threshold to MagnitudeMax; e.g. speed 3 with
                // threshold 2 and max 4 gives 0.5, then VolumeMul is applied.
                vol = Mathf.Clamp01((relativeVelocity - MagnitudeThreshold) / (MagnitudeMax - MagnitudeThreshold));
            }

            vol *= VolumeMul;

            AudioSource.PlayOneShot(audio, vol);
        }
    }
}
