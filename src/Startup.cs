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
        var persVar = Dependencies.Get<Persistent>().SavedData;

        Application.targetFrameRate = persVar.Settings.TargetFrameRate;
        Time.timeScale = 1f;

        Math3d.Init();

    }


}
