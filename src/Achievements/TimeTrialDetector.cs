/*
 * Registers with the Mevent dispatcher and, on TimeTrialCompleted for its own path, triggers when
 * the result is at most timeToBeat. Events are ignored after the first achievement.
 */
using UnityEngine;

namespace Achievements {
    public class TimeTrialDetector : AchievementDetector, IMeventListener<Mevent> {

        float timeToBeat;
        TimeTrialPathId pathId;

        public TimeTrialDetector(float timeToBeat, TimeTrialPathId pathId) {
            this.timeToBeat = timeToBeat;
            this.pathId = pathId;
            MeventDispatcher<Mevent>.Instance.AddListener(this);
        }

        public void OnMevent(Mevent mevent) {
            if (Data.Achived > 0) {
                return;
            }

            if (mevent.Type == Mevent.MeventType.TimeTrialCompleted) {
                if (pathId != mevent.TimeTrialPath) {
                    return;
                }

                // A negative timeToBeat means any finish counts. With 30, a result of 28.4
                // triggers and 31 does not.
                if (mevent.TimeTrialResult <= timeToBeat || timeToBeat < 0f) {
                    Trigger();
                }
            }
        }

    }
}
