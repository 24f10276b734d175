/*
 * Drives the forklift through touch commands given to the running game: the drive lever, the
 * steering wheel, and the fork lever with its reversal switch, then the tutorial, the cameras and
 * tip-over handling. Touches are "down", "move" and "up" with a touch id and screen coordinates,
 * and "wait" advances game time. Each test then checks positions, engine pitch, saved settings or
 * the HUD text that "show" prints.
 */
using UnityEngine;
using Xunit;

public class DrivingTests : GameTest
{
	Transform Forklift => Find("Forklift").transform;

	[Fact]
	public void LeversWheelAndSwitchDriveTheForklift()
	{
		SkipTutorial();
		var start = Forklift.position;
		float pitch = Forklift.GetComponent<AudioSource>().pitch;

		// Drive lever forward (a fifth of the screen's height up) for two seconds.
		Run("down 1 1100 200", "move 1 1100 344");
		// Full deflection reads as a Power of 1.
		Assert.Equal(1, Find("DriveLever").GetComponent<JoyStick>().Power);
		Run("wait 2");
		// The forklift must cover more than five units along world forward in two seconds, and the
		// engine's pitch must rise above its value at rest.
		Assert.True(Vector3.Dot(Forklift.position - start, Vector3.forward) > 5);
		Assert.True(Forklift.GetComponent<AudioSource>().pitch > pitch);

		// The wheel turns it while it drives.
		Run("down 2 200 200", "move 2 520 200", "wait 1", "up 2", "up 1", "wait 1");
		Assert.True(Forklift.forward.x > 0.3f);

		// The fork lever: forward lowers the fork by default; after a tap on the switch it raises it.
		float tip = Get<Player>().ForkTipPosition.y;
		Run("down 3 960 200", "move 3 960 344", "wait 0.5", "up 3", "wait 0.5");
		Assert.True(Get<Player>().ForkTipPosition.y < tip);
		// Touch 4 at 960,420 taps the switch, which sets ForkElevationReversal to 1; the tutorial
		// test shows its default of -1.
		Run("down 4 960 420", "up 4");
		Assert.Equal(1, Get<Persistent>().SavedData.Settings.ForkElevationReversal);
		tip = Get<Player>().ForkTipPosition.y;
		Run("down 3 960 200", "move 3 960 344", "wait 0.5", "up 3", "wait 0.5");
		Assert.True(Get<Player>().ForkTipPosition.y > tip);
	}

	[Fact]
	public void TutorialStepsEndInDoneAndPutThePoseBack()
	{
		// The tutorial runs unless it is skipped, and the pallet manager stays disabled while it
		// does.
		Run("wait 1");
		Assert.False(Get<PalletManager>().enabled);
		var start = Forklift.position;
		Run("down 1 1100 200", "move 1 1100 344", "wait 1", "up 1", "down 4 960 420", "up 4");
		Assert.NotEqual(start, Forklift.position);

		Run("press NextButton", "press NextButton");
		Assert.Contains("Label: Done", Show());
		Run("press NextButton", "wait 0.5");
		// Finishing the tutorial puts back the starting pose and the switch setting, even though
		// both were changed during its steps.
		Assert.Equal(start, Forklift.position);
		Assert.Equal(-1, Get<Persistent>().SavedData.Settings.ForkElevationReversal);
		Assert.False(Get<Instructions>().gameObject.activeSelf);
		Assert.Contains("MissionText: Pick up the marked pallet", Show());
	}

	[Fact]
	public void CamerasFollowThePlayerAndASwipeTurnsTheChaseCamera()
	{
		SkipTutorial();
		Run("down 1 1100 200", "move 1 1100 344", "wait 3", "up 1", "wait 2");
		// Every camera must end within 10 units of the forklift after three seconds of driving and
		// two of coasting; all of them except FPVCamera must also look at the fork tip to within
		// about 8 degrees (a cosine above 0.99).
		foreach (var name in new[] { "ChaseCamera", "CinematicCamera", "FPVCamera", "ForkCamera" })
			Assert.True(Vector3.Distance(Find(name).transform.position, Forklift.position) < 10, name);
		foreach (var name in new[] { "ChaseCamera", "CinematicCamera", "ForkCamera" })
		{
			var cam = Find(name).transform;
			Assert.True(Vector3.Dot(cam.forward, (Get<Player>().ForkTipPosition - cam.position).normalized) > 0.99f, name);
		}

		// A swipe to the right across the centre turns the chase camera's offset to the side.
		Run("down 5 600 360", "move 5 800 360", "up 5", "wait 3");
		var offset = Find("ChaseCamera").transform.position - Forklift.position;
		// The offset ends up mostly sideways: more than 1 unit in x and less than 0.5 in z.
		Assert.True(Mathf.Abs(offset.x) > 1 && Mathf.Abs(offset.z) < 0.5f, offset.ToString());
	}

	class Counter : IMeventListener<Mevent>
	{
		public int Tipovers;
		public void OnMevent(Mevent mevent) => Tipovers += mevent.Type == Mevent.MeventType.ForkliftTipover ? 1 : 0;
	}

	[Fact]
	public void TippingOverGivesWreckAndCountsAgainOnlyAfterStandingUp()
	{
		SkipTutorial();
		var counter = new Counter();
		// The listener goes on the shared dispatcher; GameTest.Start clears all listeners before
		// each test.
		MeventDispatcher<Mevent>.Instance.AddListener(counter);
		Run("turn Forklift 0 0 90", "wait 1");
		Assert.Contains("AchiName: Wreck", Show());
		Run("turn Forklift 0 0 -90", "wait 0.5");
		Assert.Equal(1, counter.Tipovers);
		// Rolling from 90 to -90 without standing up counts as one tipover; standing at 0 for 0.2
		// s re-arms the count, so the next roll is counted again.
		Run("turn Forklift 0 0 0", "wait 0.2", "turn Forklift 0 0 -90", "wait 0.5");
		Assert.Equal(2, counter.Tipovers);
	}
}
