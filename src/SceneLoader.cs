/*
 * Registers itself and loads scenes by enum name after opening the loading screen.
 */
using UnityEngine;
using System.Collections;

public class SceneLoader : MonoBehaviour {

	public enum Scene {
		Level,
		Menu
	}

	void Awake() {
		Dependencies.Set(this);
	}

	public void LoadScene(Scene sceneId) {
		StartCoroutine(LoadSceneDo(sceneId));
	}

	IEnumerator LoadSceneDo(Scene sceneId) {
		Dependencies.Get<GenericDialogManager>().OpenLoadingScreen();
		// Waits one frame so the loading screen can render before the blocking load.
		yield return null;
		// Scene names must equal the enum names "Level" and "Menu".
		UnityEngine.SceneManagement.SceneManager.LoadScene(sceneId.ToString());

	}

}
