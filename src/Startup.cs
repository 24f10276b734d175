/*
 * Awake initializes DOTween with tweens independent of timeScale, registers itself and survives
 * scene loads. Start applies the saved target frame rate, resets timeScale to 1 and calls
 * Math3d.Init.
 */
using UnityEngine;
using DG.Tweening;

public class Startup : MonoBehaviour {


	void Awake() {
        DOTween.Init();
        DOTween.defaultTimeScaleIndependent = true;
        Dependencies.Set<Startup>(this);
        DontDestroyOnLoad(gameObject);
	}

    void Start() {
        var savedData = Dependencies.Get<Persistent>().SavedData;

        Application.targetFrameRate = savedData.Settings.TargetFrameRate;
        Time.timeScale = 1f;

        Math3d.Init();

    }


}
