/*
 * Names the achievements; the start scene builds one AchievementData per value.
 */
namespace Achievements
{
	public enum AchievementType
	{
		NoobLand,
		Experienced,
		Professional,
		PalletBreaker,
		Wreck,
		RedRoom,
		TimeTrialLong,
		TimeTrialFast
	}
}
