/*
 * Results panel for a finished time trial: it shows the new and prior times, flags a record, and
 * offers retry, leave or leaderboard.
 */
using devm;
using UnityEngine;
using UnityEngine.UI;

public class TimeTrialResult : MonoBehaviour
{
	public Text TimeText;
	public Text PriorTimeText;
	public Text RecordText;
	public Button RetryBtn;
	public Button CloseBtn;
	public Button SocialBtn;

	void Start()
	{
		var mevent = GetComponent<Link>().Get<Mevent>();
		TimeText.text = StopWatch.FormatTime(mevent.TimeTrialResult, true);
		PriorTimeText.text = StopWatch.FormatTime(mevent.TimeTrialPriorRecord, true);

		// A negative prior means there is no earlier record; otherwise a record needs a strictly
		// lower time, and a tie does not count.
		if (mevent.TimeTrialPriorRecord < 0.0f || mevent.TimeTrialPriorRecord > mevent.TimeTrialResult)
		{
			RecordText.text = Localization.Get("time_trial_record");
		}
		else
		{
			RecordText.gameObject.SetActive(false);
		}

		RetryBtn.onClick.AddListener(() =>
		{
			Dependencies.Get<SceneLoader>().LoadScene(SceneLoader.Scene.Level);
		});
		CloseBtn.onClick.AddListener(() =>
		{
			// Clearing the path before reloading makes the level start outside time trial mode,
			// unlike Retry.
			Dependencies.Get<Persistent>().TimeTrialPath = TimeTrialPathId.None;
			Dependencies.Get<SceneLoader>().LoadScene(SceneLoader.Scene.Level);
		});
		SocialBtn.onClick.AddListener(() =>
	    {
		    if (!Social.localUser.authenticated)
		    {
			    Dependencies.Get<SocialWrapper>().Authenticate();
		    }
		    else
		    {
				Social.ShowLeaderboardUI();
		    }
	    });
	}
}
