/*
 * Registers with the Mevent dispatcher when constructed, and triggers its achievement when a
 * Mevent of the configured type arrives. Every event is ignored once the achievement has been
 * achieved.
 */
using UnityEngine;

namespace Achievements {
    public class MeventAchievementDetector : AchievementDetector, IMeventListener<Mevent> {

        Mevent.MeventType meventType;

        public MeventAchievementDetector(Mevent.MeventType meventType) {
            this.meventType = meventType;
            MeventDispatcher<Mevent>.Instance.AddListener(this);
        }

        public void OnMevent(Mevent mevent) {
            if (Data.Achived > 0) {
                return;
            }

            if (mevent.Type == meventType) {
                Trigger();
            }
        }

    }
}
