/*
 * Base class for achievement detectors. The manager sets Data, calls Init once and calls Update
 * every frame. Trigger counts one achievement and notifies AchievementsManager the first time, or
 * every time when Repeatable is set.
 */
namespace Achievements {
    public abstract class AchievementDetector {

        virtual public void Init() {

        }

        virtual public void Update() {

        }

        public AchievementData Data { get; set; }

        public void Trigger() {

            Data.Achived++;

            if (Data.Achived == 1 || Data.Repeatable) {
                Dependencies.Get<AchievementsManager>().Achieved(this);
            }
        }

    }
}
