/*
 * Waits LoadDelay seconds of scaled time after Start, then loads the scene named by Scene.
 */
using UnityEngine;
using System.Collections;

public class LoadScene : MonoBehaviour {
    public string Scene;
    public float LoadDelay = 0.5f;

    IEnumerator Start() {
        yield return new WaitForSeconds(LoadDelay);
        UnityEngine.SceneManagement.SceneManager.LoadScene(Scene);
    }

}
