/*
 * Wraps Unity's Social API for authentication, achievement progress and leaderboard scores. Start
 * authenticates unless the saved status is Fail, and only an iPhone player actually authenticates.
 * Reports go out only while the local user is authenticated, and exceptions are logged as warnings
 * instead of propagating.
 */
using UnityEngine;
using System;

public class SocialWrapper : MonoBehaviour {

    void Awake() {
        Dependencies.Set<SocialWrapper>(this);
    }

    void Start() {

        var data = Dependencies.Get<Persistent>().SavedData;
        // Once a failure is saved, later launches skip automatic sign-in; calling Authenticate
        // directly still tries again.
        if (data.SocialStatus != SavedData.SocialStatusType.Fail) {
            Authenticate();
        }
    }

    public void Authenticate() {
        // Enable Game Center automatically. Other platforms are manual for now.
        if (Application.platform == RuntimePlatform.IPhonePlayer) {
            Social.localUser.Authenticate((bool success) => {
                Debug.Log("Social Auth: " + success + ", " + Social.localUser.userName);
                var data = Dependencies.Get<Persistent>().SavedData;
                var status = data.SocialStatus;
                if (success) {
                    data.SocialStatus = SavedData.SocialStatusType.Success;
                }
                else {
                    data.SocialStatus = SavedData.SocialStatusType.Fail;
                }

                // The save is marked dirty only when the status actually changed.
                if (data.SocialStatus != status) {
                    Dependencies.Get<Persistent>().Dirty = true;
                }
            });
        }
    }

    public void PalletsDelivered(int palletsDelivered) {
        SaveToLeaderboard("PalletsDelivered", palletsDelivered);
    }

    public void SaveTime(TimeTrialPathId path, float time) {
        // The leaderboard id is the lowercased path name. Time is stored in hundredths, truncated,
        // so 31.257 s becomes 3125.
        SaveToLeaderboard(path.ToString().ToLower(), (long)(time * 100f));
    }

    public void AchievementCompleted(string achievementId) {
        // Completion is reported as progress 1, which is 100 percent.
        AchievementProgress(achievementId, 1f);
    }

	public void AchievementProgress(string achievementId, float progressPercent) {
		// Ids are reported lowercased, for example NoobLand becomes "noobland".
		achievementId = achievementId.ToLower();

		try {
			if (Social.localUser.authenticated) {
				// Converts the 0–1 fraction to a percentage, so 0.4 becomes 40.
				double perc = progressPercent * 100d;
				Social.ReportProgress(achievementId, perc, (bool success) => {
					Debug.Log("Achievement, success: " + success + "   id:" + achievementId);
				});
			}
		} catch (Exception exception) {
			Debug.LogWarning (exception);
		}
    }

    private void SaveToLeaderboard(string leaderboardID, long value) {
        try {
            if (Social.localUser.authenticated) {
                Social.ReportScore(value, leaderboardID, (bool success) => {
                    Debug.Log("Leaderboard, logged to social, success: " + success + "   leaderboard:" + leaderboardID + ", value: " + value);
                });
            }
        } catch (Exception exception) {
            Debug.LogWarning(exception);
        }
    }
}
