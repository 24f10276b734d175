/*
 * Listens for MissionCompleted Mevents and compares the saved delivered-pallet total with the
 * target count. Until the achievement is earned, it stores clamped progress and reports it to
 * SocialWrapper.
 */
using UnityEngine;

namespace Achievements {
    public class PalletCountDetector : AchievementDetector, IMeventListener<Mevent> {

        int count;

        public PalletCountDetector(int count) {
            this.count = count;
            MeventDispatcher<Mevent>.Instance.AddListener(this);
        }

        public void OnMevent(Mevent mevent) {
            if (Data.Achived > 0) {
                return;
            }

            if (mevent.Type == Mevent.MeventType.MissionCompleted) {
                int deliveredPallets = Dependencies.Get<Persistent>().SavedData.PalletsDelivered;
                // For example, 5 pallets of a 10 target gives 0.5, and 12 of 10 clamps to 1.
                Data.Progress = Mathf.Clamp((float)deliveredPallets / count, 0f, 1f);
                // Only an exact match triggers. Any other total, including one above count,
                // reports progress instead.
                if (deliveredPallets == count) {
                    Trigger();
                }
                else {
                    Dependencies.Get<SocialWrapper>().AchievementProgress(Data.Id.ToString(), Data.Progress);
                }
            }
        }

    }
}
