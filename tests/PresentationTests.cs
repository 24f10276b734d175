/*
 * Tests sound, customization and visuals in the running game: sounds started by id during play,
 * music fading in, and a low-pass filter while paused. It also checks the parts in the forklift's
 * slots after settings change, glow copies of meshes, values for light probes, paint, shadow and
 * scrolling UI, and the scene loading sequence.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PresentationTests : GameTest
{
	[Fact]
	public void SoundsPlayByTheirIds()
	{
		var music = Find("App").GetComponent<AudioSource>();
		// The music starts at once and fades in: its volume is partway up after 0.1 s and at 0.6 a
		// second later.
		Assert.Contains("sound: Music", Sounds("wait 0.1"));
		Assert.InRange(music.volume, 0.01f, 0.5f);
		Run("wait 1");
		Assert.Equal(0.6f, music.volume);

		Assert.Equal("sound: Button\n", Sounds("press NextButton"));
		// Going through the tutorial, a fork hit, a forklift hit of 3 on the floor, a floor hit on
		// the pallet, the delivery, and reversing (touch 1 moved down to 56) each add their sound.
		var sounds = Sounds("press NextButton", "press NextButton", "wait 0.5", "hit Fork Pallet(Clone) 1", "hit Forklift Floor 3", "hit Floor Pallet(Clone) 3",
			"enter Pallet(Clone) Zone", "wait 1", "down 1 1100 200", "move 1 1100 56", "wait 0.5");
		Assert.Contains("sound: Crash", sounds);
		Assert.Contains("sound: WoodHit", sounds);
		Assert.Contains("sound: PalletDelivered\nsound: GoodJob", sounds);
		Assert.Contains("sound: ReverseBeep", sounds);
		// A forklift hit of 1.5 is too soft for Crash, which the hit of 3 gave.
		Assert.DoesNotContain("sound: Crash", Sounds("hit Forklift Floor 1.5"));
		Assert.Contains("sound: AchievementCompleted", Sounds("turn Forklift 0 0 90", "wait 0.5"));

		var filter = Find("App").GetComponent<AudioLowPassFilter>();
		Assert.False(filter.enabled);
		Run("key Escape");
		// Pausing enables the music's low-pass filter, and resuming disables it.
		Assert.True(filter.enabled);
		Run("press Resume", "wait 0.1");
		Assert.False(filter.enabled);
	}

	[Fact]
	public void CustomizablePartsShowTheirSettings()
	{
		SkipTutorial();
		// Joins the names of a slot's children with commas, so a slot holding one spawned part
		// reads as that part's clone name.
		string Part(string slot) => string.Join(",", Enumerable.Range(0, Find(slot).transform.childCount).Select(i => Find(slot).transform.GetChild(i).name));
		Assert.Equal(("HardHat(Clone)", "NoSpoiler(Clone)", "StandardForks(Clone)"), (Part("HatSlot"), Part("SpoilerSlot"), Part("ForkSlot")));
		var decals = Find("DecalsSlot").GetComponent<Renderer>();
		Assert.False(decals.enabled);

		var settings = Get<Persistent>().SavedData.CustomizeSettings;
		settings.SetSetting(CustomizablePosition.Hat, Customizables.Sombrero);
		settings.SetSetting(CustomizablePosition.Decals, Customizables.FlamesDecals);
		// Changing settings alone swaps no parts; UpdateChild on each slot puts in the Sombrero
		// and, for decals, enables the renderer with the flames texture.
		Find("HatSlot").GetComponent<CustomizablePart>().UpdateChild();
		decals.GetComponent<CustomizablePart>().UpdateChild();
		Run("wait 0.1");
		Assert.Equal("Sombrero(Clone)", Part("HatSlot"));
		Assert.True(decals.enabled);
		Assert.Equal("FlamesDecals", decals.material.mainTexture.name);
	}

	[Fact]
	public void EffectsAndLoading()
	{
		// The start scene's loader brings up the level after half a second; the app object stays.
		Assert.Null(Find("Canvas"));
		Run("wait 0.6");
		Assert.NotNull(Find("Canvas"));
		Assert.NotNull(Find("App"));

		SkipTutorial();
		Run("wait 0.5");
		var glow = Find("Glow(Clone)");
		var copy = glow.transform.GetChild(0);
		Assert.Equal(("Glow", 8), (copy.GetComponent<MeshRenderer>().sharedMaterial.name, copy.gameObject.layer));
		// A mesh with a child mesh: each gets one glow copy, and the copy of the parent holds no child.
		var target = new GameObject("Target");
		target.AddComponent<MeshRenderer>();
		new GameObject("Child").AddComponent<MeshRenderer>().transform.SetParent(target.transform);
		var effect = new GameObject("Effect").AddComponent<AdvancedGlowEffect>();
		effect.Target = target.transform;
		effect.EffectMaterial = new Material("Glow");
		Run("wait 0.1");
		// Each mesh gets its own copy directly under the effect, so there are two copies and
		// neither holds a child.
		Assert.Equal((2, 0, 0), (effect.transform.childCount, effect.transform.GetChild(0).childCount, effect.transform.GetChild(1).childCount));

		Assert.Equal((new Color(30f / 255f, 30f / 255f, 30f / 255f, 1f) * 0.5f).ToString(), LightmapSettings.lightProbes.bakedProbes[0].ambient.ToString());
		var paint = Find("Body").GetComponent<Renderer>().sharedMaterial;
		Assert.Equal(new Color(0.9f, 0.9f, 0.75f, 1).ToString(), paint.color.ToString());
		// With the Forklift as the body's probe anchor, Unity samples the body's light probes at
		// the forklift's position rather than the body's.
		Assert.Same(Find("Forklift").transform, Find("Body").GetComponent<MeshRenderer>().probeAnchor);
		var shadow = Find("ShadowCamera").GetComponent<Camera>();
		Assert.False(shadow.enabled);
		// The shadow camera stays disabled, and its projector's _ProjectorForward points straight
		// down.
		Assert.Equal(-1, shadow.GetComponentInChildren<Projector>().material.GetVector("_ProjectorForward").y, 3);

		float scroll = Find("Stripes").GetComponent<RawImage>().uvRect.x;
		Run("wait 1");
		// The stripes scroll by 0.1 in uv per second.
		Assert.Equal(scroll + 0.1f, Find("Stripes").GetComponent<RawImage>().uvRect.x, 3);
		var marker = Find("ZoneMarker").transform.localPosition;
		Run("down 1 1100 200", "move 1 1100 344", "wait 1", "up 1");
		Assert.NotEqual(marker, Find("ZoneMarker").transform.localPosition);

		// SceneLoader shows the loading screen, then loads the level again.
		Get<SceneLoader>().LoadScene(SceneLoader.Scene.Level);
		Assert.NotNull(Find("LoadingScreen(Clone)"));
		var canvas = Find("Canvas");
		Run("wait 0.1");
		// The old Canvas is destroyed, which == with null detects, and within 0.1 s the loading
		// screen is gone and the reloaded level has a new Canvas.
		Assert.True(canvas == null);
		Assert.Null(Find("LoadingScreen(Clone)"));
		Assert.NotNull(Find("Canvas"));
	}
}
