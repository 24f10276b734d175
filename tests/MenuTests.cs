/*
 * Tests the pause menu and what it changes: time stops while it is open, the tutorial can be
 * opened again from it, and the power save, sound and music choices stay after the game starts
 * again on the same save file. It also runs a short time trial from the menu, first setting a
 * record and then a slower retry, and shows that queued dialogs appear one at a time.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void PauseMenuStopsTheGameAndItsSettingsStay()
	{
		SkipTutorial();
		var forklift = Find("Forklift").transform;
		Run("key Escape");
		Assert.NotNull(Find("GameMenu(Clone)"));
		// Escape opens the GameMenu and sets timeScale to 0, so half a second later the mission
		// text is at zero scale and driving input does not move the forklift.
		Assert.Equal(0, Time.timeScale);
		Run("wait 0.5");
		Assert.Equal(Vector3.zero, Find("MissionText").transform.localScale);
		var at = forklift.position;
		Run("down 1 1100 200", "move 1 1100 344", "wait 1");
		Assert.Equal(at, forklift.position);
		Run("up 1", "press Resume", "wait 0.1");
		Assert.Null(Find("GameMenu(Clone)"));
		Assert.Equal(1, Time.timeScale);
		Run("down 1 1100 200", "move 1 1100 344", "wait 1", "up 1");
		Assert.NotEqual(at, forklift.position);
		Assert.Equal(Vector3.one, Find("MissionText").transform.localScale);

		Run("press MenuButton", "press Tutorial", "wait 0.1");
		Assert.Null(Find("GameMenu(Clone)"));
		Assert.NotNull(Find("Step1"));

		// Sound and music off silence the engine, the effects and the music, also after a restart.
		Run("press MenuButton", "press PowerSave", "press Sound", "press Music", "press Resume");
		// PowerSave sets the frame rate to 30.
		Assert.Equal(30, Application.targetFrameRate);
		Assert.False(forklift.GetComponent<AudioSource>().isPlaying);
		Assert.False(Get<MusicPlayer>().GetComponent<AudioSource>().isPlaying);
		Run("wait 5");
		// The game starts again on the same PrefsFile, as a new run would, so the saved settings
		// are read back from the file rather than kept in memory.
		Start();
		// With sound and music saved as off, no sound starts during the tutorial step, the driving
		// or a floor hit of 4.
		Assert.Empty(Sounds("wait 2", "press NextButton", "down 1 1100 200", "move 1 1100 344", "wait 1", "hit Forklift Floor 4"));
		Assert.Equal(30, Application.targetFrameRate);
		var sounds = Sounds("key Escape", "press Sound", "press Music", "press Resume", "wait 0.5");
		// Turning both back on starts the engine sound and the music again.
		Assert.Contains("sound: Engine", sounds);
		Assert.Contains("sound: Music", sounds);
	}

	[Fact]
	public void TimeTrialRunsThroughItsCheckpoints()
	{
		SkipTutorial();
		Run("press MenuButton", "press TimeTrial", "wait 0.5", "press PathButton", "wait 0.5");
		Assert.Equal(TimeTrialPathId.ShortPath, Get<Persistent>().TimeTrialPath);
		var hud = Show();
		Assert.Contains("Checkpoints: 0/2", hud);
		Assert.DoesNotContain("MissionText", hud);
		Assert.Null(Find("Pallet(Clone)"));
		Assert.Null(Find("LongPath"));

		// Checkpoint3 entered before Checkpoint2 neither makes a sound nor ends the run; the
		// sounds show two CheckpointReached, and only the Checkpoint3 entered after Checkpoint2
		// completes the trial.
		var sounds = Sounds("enter Forklift Checkpoint1", "wait 2", "enter Forklift Checkpoint3", "enter Forklift Checkpoint2", "wait 1");
		Assert.Contains("Checkpoints: 1/2", Show());
		sounds += Sounds("enter Forklift Checkpoint3", "wait 0.1");
		Assert.Equal("sound: CheckpointReached\nsound: CheckpointReached\nsound: TimeTrialComplete\n", sounds);
		hud = Show();
		// The time runs from Checkpoint1 through waits of 2 s and 1 s, so it reads about 00:03;
		// with no prior time, it counts as a new record.
		Assert.Contains("Time: 00:03:0", hud);
		Assert.Contains("PriorTime: --:--:--\nRecord: New record!", hud);
		Assert.InRange(Get<Persistent>().SavedData.GetTime(TimeTrialPathId.ShortPath), 3f, 3.1f);

		Run("press Retry", "wait 0.5");
		Assert.Equal(TimeTrialPathId.ShortPath, Get<Persistent>().TimeTrialPath);
		Assert.Contains("BestTime: (00:03)", Show());
		// The retry takes about 4 s, slower than the stored 3 s, so no record line shows and the
		// saved best time is kept.
		Run("enter Forklift Checkpoint1", "wait 4", "enter Forklift Checkpoint2", "enter Forklift Checkpoint3", "wait 0.1");
		Assert.DoesNotContain("Record", Show());
		Assert.InRange(Get<Persistent>().SavedData.GetTime(TimeTrialPathId.ShortPath), 3f, 3.1f);

		Run("press Close", "wait 1");
		// Close ends the time trial, which sets the path to None and removes the path objects.
		Assert.Equal(TimeTrialPathId.None, Get<Persistent>().TimeTrialPath);
		Assert.DoesNotContain("Checkpoints", Show());
		Assert.Null(Find("ShortPath"));
	}

	[Fact]
	public void DialogsShowOneAfterTheOther()
	{
		SkipTutorial();
		string answered = null;
		// Both messages are queued at once, but only the first shows; each OK press resolves that
		// dialog's promise with its own message before the next dialog appears.
		Get<GenericDialogManager>().AddMessage("First").Done(m => answered = m);
		Get<GenericDialogManager>().AddMessage("Second").Done(m => answered += m);
		Assert.Equal("Message: First", Show().Split('\n').Single(l => l.StartsWith("Message")));
		Run("press OkButton");
		Assert.Equal("First", answered);
		Assert.Equal("Message: Second", Show().Split('\n').Single(l => l.StartsWith("Message")));
		Run("press OkButton");
		Assert.Equal("FirstSecond", answered);
		Assert.Null(Find("Dialog(Clone)"));
	}
}
