/*
 * Plays pallet missions through commands: a pallet is forked, which starts its timer, then
 * delivered into the zone, scored and counted in the HUD. Other tests cover rank-up messages,
 * achievement pop-ups, an AchievementBox built by hand, and the damage and breaking rules. "hit A
 * B n" reports a collision between two named objects with a strength of n, while "enter" and
 * "part" report a trigger being entered and left.
 */
using Achievements;
using UnityEngine;
using Xunit;

public class MissionTests : GameTest
{
	const string Pallet = "Pallet(Clone)";

	Pallet MissionPallet => Find(Pallet).GetComponent<Pallet>();

	/// <summary>
	/// A light fork hit lifts the mission pallet, which is held for a second and then put into the
	/// zone; the default 5 s wait lets the delivery sequence play out.
	/// </summary>
	void Deliver(float wait = 5) => Run("hit Fork " + Pallet + " 1", "wait 1", "enter " + Pallet + " Zone", "wait " + wait);

	[Fact]
	public void AMissionRunsThroughTheHud()
	{
		SkipTutorial();
		Run("wait 0.5");
		Assert.Contains("MissionText: Pick up the marked pallet\nPalletsText: Pallets: 0\nScoreText: Score: 0", Show());
		var pallet = MissionPallet;
		Assert.NotNull(pallet.transform.Find("Glow(Clone)"));

		Run("hit Fork " + Pallet + " 1", "wait 2.2");
		var hud = Show();
		Assert.Contains("MissionText: " + Localization.Get("pallet_" + pallet.PalletType + "_Mission"), hud);
		// 2.2 s after the first fork hit, the pallet timer shows 02, and the mission pallet's Glow
		// copy is gone.
		Assert.Contains("PalletTime: 02", hud);
		Assert.Null(pallet.transform.Find("Glow(Clone)"));
		// Leaving the fork's trigger counts as a drop.
		Run("part Fork " + Pallet);
		Assert.Contains("MissionText: Pallet dropped! Pick it up again", Show());

		Run("enter " + Pallet + " Zone", "wait 0.1");
		Assert.Contains("MissionText: Delivered!", Show());
		Assert.Contains("Text: Good job!", Run("wait 0.5", "show"));
		var pay = new ScoreCalculator(pallet).TotalScore;
		// 99 is 100 minus 1 for the 2 s the pallet took, as StatsValue1 shows, with no damage.
		Assert.Equal(99, pay);
		hud = Run("wait 2.5", "show");
		Assert.Contains("Title: " + Localization.Get("pallet_" + pallet.PalletType + "_Delivered"), hud);
		Assert.Contains("StatsValue1: -1 (2 s)\nStatsValue2: 0\nStatsValue3: 99", hud);
		// Delivered pallets are moved under PalletContainer.
		Assert.Same(pallet.transform.parent.gameObject, Find("PalletContainer"));

		Run("wait 2");
		Assert.Contains("PalletsText: Pallets: 1\nScoreText: Score: 99", Show());
		Assert.NotSame(pallet, MissionPallet);
	}

	[Fact]
	public void ReachingARankShowsItsName()
	{
		SkipTutorial();
		// Starting from a score of 100, the delivery's points cross into the Driver rank, so the
		// rank-up messages show, followed by the next rank at 500.
		Get<Persistent>().SavedData.Score = 100;
		Deliver();
		Assert.Contains("Text: New rank reached!", Run("wait 1.1", "show"));
		Assert.Contains("Text: Driver", Run("wait 3.2", "show"));
		Assert.Contains("RankText: Next rank at 500: Skilled Driver", Show());
	}

	[Fact]
	public void AchievementsPopUpByTitle()
	{
		SkipTutorial();
		Deliver();
		Assert.DoesNotContain("AchiName", Show());
		Deliver(1);
		Assert.Contains("AchiName: First Steps", Show());

		Run("wait 4", "hit Fork " + Pallet + " 30", "wait 0.5");
		Assert.Contains("AchiName: Pallet Breaker", Show());
		// Entering SecretRoom completes Red Room.
		Run("wait 3", "enter Forklift SecretRoom", "wait 0.1");
		Assert.Contains("AchiName: Red Room", Show());

		var box = new GameObject("Box").AddComponent<AchievementBox>();
		box.Title = new GameObject("Title").AddComponent<TextMesh>();
		box.Description = new GameObject("Description").AddComponent<TextMesh>();
		box.Progress = new GameObject("Progress").transform;
		box.AchievedElement = new GameObject("Achieved").transform;
		var experienced = Get<AchievementsManager>().GetAchievement(AchievementType.Experienced);
		box.Show(experienced, false);
		// Experienced needs 10 deliveries and two have been made, so the bar is at 0.2; passing
		// true shows it as achieved with a full bar.
		Assert.Equal(("Experienced", "Deliver 10 pallets", 0.2f, false), (box.Title.text, box.Description.text, box.Progress.localScale.x, box.AchievedElement.gameObject.activeSelf));
		box.Show(experienced, true);
		Assert.Equal((1f, true), (box.Progress.localScale.x, box.AchievedElement.gameObject.activeSelf));
	}

	[Fact]
	public void PalletDamageAndTimerRules()
	{
		SkipTutorial();
		var pallet = MissionPallet;
		Run("hit Floor " + Pallet + " 4", "wait 1");
		// A floor hit of 4 neither damages the pallet nor starts its timer.
		Assert.Equal((0f, 0f), (pallet.Damage, pallet.TimeSinceFirstForked));

		// A hit above the threshold damages it; only the fork starts the timer, which a pause stops.
		Run("hit Fork " + Pallet + " 10", "wait 1");
		// A fork hit of 10 leaves 10 damage; on the next pallet, a hit of 20 leaves 30, and one of
		// 15 more reaches the 50 that breaks it.
		Assert.Equal(10, pallet.Damage, 3);
		Run("key Escape", "wait 1");
		Assert.InRange(pallet.TimeSinceFirstForked, 0.9f, 1.1f);
		Run("press Resume", "wait 1", "enter " + Pallet + " Zone", "wait 1");
		Assert.InRange(pallet.TimeSinceFirstForked, 1.9f, 2.1f);
		// 100 minus 20 for 10 damage, minus 1 for about 2 s, gives 79.
		Assert.Equal(100 - 20 - 1, new ScoreCalculator(pallet).TotalScore);

		// At 50 damage (no score left) it breaks: the debris effect, and a new mission.
		Run("wait 3");
		pallet = MissionPallet;
		Run("hit Fork " + Pallet + " 20", "wait 0.1");
		Assert.Equal(30, pallet.Damage, 3);
		Run("hit Fork " + Pallet + " 15", "wait 0.1");
		// The == comparison relies on Unity's equality for destroyed objects: the broken pallet
		// compares equal to null even though the reference is still held.
		Assert.True(pallet == null);
		Assert.NotNull(Find("Debris(Clone)"));
		Run("wait 2.5");
		Assert.NotNull(Find(Pallet));
	}
}
