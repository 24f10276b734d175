using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The pause menu; Hud stops time while it is open and gives it back once it is destroyed.
/// </summary>
public class GameMenu : MonoBehaviour
{
	public Button ResumeBtn;
	public Button TimeTrialBtn;
	public Button TutorialBtn;
	public Button SoundBtn;
	public Button MusicBtn;
	public Button PowerSaveBtn;
	public Button RestorePurchasesBtn;

	private void Start()
	{
		var persistent = Dependencies.Get<Persistent>();

		ResumeBtn.onClick.AddListener(() => Destroy(gameObject));

		TimeTrialBtn.onClick.AddListener(() =>
		{
			Dependencies.Get<GenericDialogManager>().OpenTimeTrialPathSelector().Done(path =>
			{
				persistent.TimeTrialPath = path;
				Dependencies.Get<SceneLoader>().LoadScene(SceneLoader.Scene.Level);
				// Closing lets Hud give the time scale back; the app object keeps it over the reload.
				Destroy(gameObject);
			});
		});

		TutorialBtn.onClick.AddListener(() =>
		{
			Dependencies.Get<Instructions>().Restart();
			Destroy(gameObject);
		});

		SoundBtn.onClick.AddListener(() =>
		{
			persistent.SavedData.SfxEnabled = !persistent.SavedData.SfxEnabled;
			persistent.Dirty = true;
		});

		MusicBtn.onClick.AddListener(() =>
		{
			persistent.SavedData.MusicEnabled = !persistent.SavedData.MusicEnabled;
			persistent.Dirty = true;
		});

		PowerSaveBtn.onClick.AddListener(() =>
		{
			GameSettings settings = persistent.SavedData.Settings;
			settings.PowerSave = !settings.PowerSave;
			persistent.Dirty = true;
			Application.targetFrameRate = settings.TargetFrameRate;
		});

		RestorePurchasesBtn.onClick.AddListener(() => Dependencies.Get<Purchaser>().RestorePurchases());
	}
}
