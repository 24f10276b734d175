/*
 * Fills one achievement panel. The title and description come from Localization, using TextKey
 * plus "_title" or "_desc". The Progress bar's x scale shows the 0–1 progress, or is full when
 * achieved, and the achieved marker is shown or hidden to match.
 */
using UnityEngine;

public class AchievementBox : MonoBehaviour {

	public TextMesh Title;
	public TextMesh Description;
	public Transform Progress;
	public Transform AchievedElement;

	public void Show(Achievements.AchievementData data, bool achieved) {
		Title.text = Localization.Get(data.TextKey + "_title");
		Description.text = Localization.Get(data.TextKey + "_desc");

		Vector3 scale = Progress.localScale;
		scale.x = achieved ? 1f : data.Progress;
		Progress.localScale = scale;

		AchievedElement.gameObject.SetActive(achieved);
	}
}
