/*
 * Start builds one detector per configured achievement, first copying saved count and progress by
 * Id, then hands the configuration list to the save data. Detectors report through Achieved, which
 * logs to tracking and social services, marks the save dirty and queues a popup. Update ticks
 * every detector and shows at most one queued popup per PopupDelay seconds. Awake registers the
 * instance with Dependencies, where Trigger looks it up.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

namespace Achievements {
	public class AchievementsManager : MonoBehaviour {
	
		public GameObject AchievedPrefab;
		public List<AchievementData> AchievementConf;
		/// <summary>
		/// Holds only configurations that got a detector, in AchievementConf order.
		/// </summary>
		private List<AchievementDetector> achievements = new List<AchievementDetector>();
		/// <summary>
		/// Achievements waiting for a popup, shown oldest first.
		/// </summary>
		private List<AchievementData> popupQueue = new List<AchievementData>();

        [InspectorButton("DebugAchieve")]
        public bool DebugAchieveBtn;

        private void DebugAchieve() {
            // Goes straight to Achieved and skips Trigger, so Achived is not incremented.
            Achieved(achievements[0]);
        }

		void Awake() {
			Dependencies.Set (this);
		}

		// Use this for initialization
		void Start () {
			var persSave = Dependencies.Get<Persistent>().SavedData.AchievementData;
			foreach (AchievementData conf in AchievementConf) {
                // The first saved entry with a matching Id wins because of the break; with no
                // match, the inspector defaults are kept.
                foreach (AchievementData saveData in persSave) {
                    if (saveData.Id == conf.Id) {
                        conf.Progress = saveData.Progress;
                        conf.Achived = saveData.Achived;
                        break;
                    }
                }

                AchievementDetector detector = null;
                if (conf.Id == AchievementType.NoobLand) {
                    detector = new PalletCountDetector(2);
                }
                else if (conf.Id == AchievementType.Experienced) {
                    detector = new PalletCountDetector(10);
                }
                else if (conf.Id == AchievementType.Professional) {
                    detector = new PalletCountDetector(50);
                }
                else if (conf.Id == AchievementType.PalletBreaker) {
                    detector = new MeventAchievementDetector(Mevent.MeventType.PalletDestroyed);
                }
                else if (conf.Id == AchievementType.Wreck)
                {
                    detector = new MeventAchievementDetector(Mevent.MeventType.ForkliftTipover);
                }
                else if (conf.Id == AchievementType.RedRoom)
                {
                    detector = new MeventAchievementDetector(Mevent.MeventType.SecretRoom);
                }
                else if (conf.Id == AchievementType.TimeTrialLong)
                {
                    // A negative time means any completed run on LongPath counts.
                    detector = new TimeTrialDetector(-1f, TimeTrialPathId.LongPath);
                }
                else if (conf.Id == AchievementType.TimeTrialFast)
                {
                    detector = new TimeTrialDetector(30f, TimeTrialPathId.SpinningPath);
                }
                else {
                    Debug.LogWarning("ERROR missing achievement detector! " + conf.Id);
                    // The configuration stays in AchievementConf, and therefore in the save, but
                    // nothing will ever trigger it.
                    continue;
                }

                detector.Data = conf;
                detector.Init();
                achievements.Add(detector);
			}
			// The save now holds the same list objects the detectors change, so progress updates
			// reach the saved data directly. Saved entries whose Id is not configured are dropped.
			Dependencies.Get<Persistent>().SavedData.AchievementData = AchievementConf;
		}

        /// <summary>
        /// NOT THREAD SAVE!!!
        /// </summary>
		public AchievementData GetAchievement(AchievementType id) {
			// Linear search. With duplicate Ids the first match is returned, and an unknown Id
			// gives null.
			foreach (AchievementData data in AchievementConf) {
				if (data.Id == id) {
					return data;
				}
			}
			return null;
		}

        public void Achieved(AchievementDetector detector) {
            Debug.Log("Achieved : " + detector.Data.Id + " queue:" + popupQueue.Count);
            Dependencies.Get<TrackingWrapper>().LogAchievement(detector.Data.TextKey, detector.Data.Achived);
			Dependencies.Get<SocialWrapper>().AchievementCompleted(detector.Data.Id.ToString());
            popupQueue.Add(detector.Data);
            // The save is only marked for writing, not written here.
            Dependencies.Get<Persistent>().Dirty = true;
        }

		// Update is called once per frame
		void Update () {
            for (int i = 0; i < achievements.Count; i++) {
				achievements[i].Update();
			}

            // When timeScale is below 0.5, for example 0 while paused, the countdown advances a
            // fixed 1/60 s per frame so popups still appear. A 1.5 s delay then takes 90 frames.
            timeUntilPopup -= Time.timeScale < 0.5f ? 1f / 60f : Time.deltaTime;

            // timeUntilPopup starts at 0 and keeps falling while the queue is empty, so the first
            // popup after an idle spell shows at once and later ones wait PopupDelay each.
            if ( timeUntilPopup <= 0 && popupQueue.Count > 0) {
                timeUntilPopup = PopupDelay;
                var data = popupQueue[0];
                popupQueue.RemoveAt(0);
                var box = GameObject.Instantiate(AchievedPrefab);
                RectTransform rect = box.GetComponent<RectTransform>();
                // The prefab needs a child named "AchiName" with a Text; only the localized title
                // is shown.
                rect.FindChild("AchiName").gameObject.GetComponent<Text>().text = Localization.Get(data.TextKey + "_title");
                // worldPositionStays is false, so the popup keeps its prefab layout under the
                // object tagged "Canvas".
                rect.SetParent(GameObject.FindGameObjectWithTag("Canvas").transform, false);
            }
		}

        public float PopupDelay = 1.5f;
        float timeUntilPopup;
    }
}
