using UnityEngine;

public class AchievementBox : MonoBehaviour {

	public TextMesh Title;
	public TextMesh Description;
	public Transform Progress;
	public Transform AchievedElement;

	public void Show(Achievements.AchievementData data, bool achieved) {
	}
}
