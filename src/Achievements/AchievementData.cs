/*
 * Holds one achievement's state: its Id, how many times it was achieved and its 0–1 progress.
 * Repeatable and ScoreValue are excluded from serialization, and TextKey is the Id's enum name.
 */
using System;

namespace Achievements {
    [Serializable]
    public class AchievementData {
        public AchievementType Id;
        public int Achived;
        public float Progress;
        [NonSerialized]
        public bool Repeatable = false;
        [NonSerialized]
        public int ScoreValue = 100;

		[NonSerializedProperty]
		public string TextKey { get {
				return Id.ToString();
			} }
    }
}
