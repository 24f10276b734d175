/*
 * Drives the game through scripted input commands and checks that progress persists, purchases
 * stay unpaid until the store approves them, and tracking reaches both analytics back ends. Each
 * test skips the tutorial, acts through Run, and then inspects state with Get, Find and Show.
 * Saved reads the prefs file itself, so its assertions see what reached disk rather than in-memory
 * data.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class ServicesTests : GameTest
{
	/// <summary>The save as the prefs file holds it.</summary>
	string Saved() => System.Text.Json.JsonSerializer.Deserialize<System.Collections.Generic.Dictionary<string, string>>(File.ReadAllText(PrefsFile))["json2"];

	[Fact]
	public void ProgressSurvivesARestartAndClearStartsOver()
	{
		SkipTutorial();
		Run("hit Fork Pallet(Clone) 1", "down 1 1100 200", "move 1 1100 344", "wait 1", "up 1", "wait 0.5");
		// Recorded after the drag so the restart check can compare the restored forklift position.
		var lastPos = Find("Forklift").transform.position;
		Run("enter Pallet(Clone) Zone", "wait 1");
		var data = Get<Persistent>().SavedData;
		data.SetTime(TimeTrialPathId.LongPath, 42.5f);
		data.AddIAPProduct(ProductId.Sombrero);
		data.CustomizeSettings.SetSetting(CustomizablePosition.Hat, Customizables.Sombrero);
		// Tipping the forklift to 90 degrees and back is what yields the single Wreck achievement
		// asserted after the restart.
		Run("turn Forklift 0 0 90", "wait 0.1", "turn Forklift 0 0 0");

		// Saved within five seconds of a change; on pause; and on quit.
		Run("wait 5.1");
		Assert.Contains("\"PalletsDelivered\":1,", Saved());
		// Score 7 can only reach disk through the pause save; 8 is set afterwards, so reading 8
		// after the restart shows that quit saved too.
		data.Score = 7;
		Host.Broadcast("OnApplicationPause", true);
		Assert.Contains("\"Score\":7,", Saved());
		data.Score = 8;
		Host.Broadcast("OnApplicationQuit");

		Start();
		Run("wait 1");
		// Re-fetched because Start built a new Persistent from the saved file.
		data = Get<Persistent>().SavedData;
		Assert.Equal((1, 8, 42.5f, true), (data.PalletsDelivered, data.Score, data.GetTime(TimeTrialPathId.LongPath), data.HasProduct(ProductId.Sombrero)));
		Assert.Equal(1, Get<Achievements.AchievementsManager>().GetAchievement(Achievements.AchievementType.Wreck).Achived);
		Assert.NotNull(Find("Sombrero(Clone)"));
		// Only x and z are expected to be restored; y comes back as 0.
		Assert.Equal(new Vector3(lastPos.x, 0, lastPos.z), Find("Forklift").transform.position);
		Assert.Contains("MissionText: Pick up the marked pallet", Show());

		Get<Persistent>().ClearSavedData();
		Start();
		Run("wait 1");
		Assert.Equal(0, Get<Persistent>().SavedData.PalletsDelivered);
		Assert.Contains("Label: Next", Show());
	}

	[Fact]
	public void PurchasesEndUnpaidUnlessTheStoreApproves()
	{
		SkipTutorial();
		Run("key Escape", "wait 0.1");
		var menu = Show();
		Assert.Contains("Label: Remove ads $0.99", menu);
		// Seven separate unlock items are each offered at $0.99.
		Assert.Equal(7, menu.Split('\n').Count(l => l == "Label: Unlock $0.99"));

		Run("press NoAds");
		// The store declines by default, so no product is granted and no spinner is left open.
		Assert.Contains("Message: Purchase Failed Purchase Failure Reason: Payment Declined", Show());
		Assert.False(Get<Persistent>().SavedData.HasProduct(ProductId.NoAds));
		Assert.Null(Find("LoadingSpinner(Clone)"));
		Run("press OkButton", "press RestorePurchases", "wait 0.1");
		Assert.Null(Find("LoadingSpinner(Clone)"));

		// Once approved, NoAds is owned and saved, its button disappears, and the Sombrero offer
		// remains.
		UnityPurchasing.ApprovePurchase("NoAds");
		Assert.True(Get<Persistent>().SavedData.HasProduct(ProductId.NoAds));
		Assert.Contains("\"IAPProducts\":[\"NoAds\"]", Saved());
		Assert.Null(Find("NoAds"));
		Assert.NotNull(Find("BuySombrero"));
	}

	[Fact]
	public void SocialReportsNothingSignedOutAndTrackingSendsToBoth()
	{
		SkipTutorial();
		// The 60-strength hit destroys the pallet, producing the destroyed event and the
		// PalletBreaker achievement.
		Run("hit Fork Pallet(Clone) 1", "enter Pallet(Clone) Zone", "wait 3", "hit Fork Pallet(Clone) 60", "wait 1");
		Run("key Escape", "press TimeTrial", "press PathButton", "wait 0.5");
		Run("enter Forklift Checkpoint1", "enter Forklift Checkpoint2", "enter Forklift Checkpoint3", "wait 0.1", "press Social");
		Assert.Empty(Social.Reports);

		var google = Get<TrackingWrapper>().GetComponent<GoogleAnalyticsV3>().Hits;
		// Google also logs a session start, which the Unity list lacks; the other events match one
		// for one.
		Assert.Equal(new[] { "session start", "screen AppStart", "event pallet delivered delivered 1", "event pallet destroyed destroyed 1", "event achievement PalletBreaker achieved 1" }, google);
		Assert.Equal(new[] { "screen {screenId: AppStart}", "pallet {eventAction: delivered, eventLabel: delivered, value: 1}",
			"pallet {eventAction: destroyed, eventLabel: destroyed, value: 1}", "achievement {eventAction: PalletBreaker, eventLabel: achieved, value: 1}" },
			UnityEngine.Analytics.Analytics.Events);
	}
}
