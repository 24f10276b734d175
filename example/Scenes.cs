// The host's part: builds the game's two scenes in code, as the Unity player would load them.
// Art is blank placeholders (empty clips, materials and textures with a name).
using System;
using System.Collections.Generic;
using System.Linq;
using Achievements;
using devm;
using devm.gui;
using devm.input;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>Starts the game on that PlayerPrefs file: the start scene, which loads the level.</summary>
	public static void Start(string prefsFile)
	{
		// The host is reset first, then PlayerPrefs is pointed at the file; both scenes are
		// registered before Start is loaded, because Start's Loader asks for Level by name.
		Host.Reset();
		PlayerPrefs.UseFile(prefsFile);
		Host.RegisterScene("Start", BuildStart);
		Host.RegisterScene("Level", BuildLevel);
		Host.LoadScene("Start");
	}

	static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		// SetParent with false keeps local values, so the position set next is relative to the
		// parent.
		if (parent != null) go.transform.SetParent(parent, false);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static GameObject Prefab(string name)
	{
		var go = new GameObject(name);
		// Objects made here are templates that components copy later, such as the pallets that
		// PalletManager copies with Instantiate.
		Host.MakePrefab(go);
		return go;
	}

	static Text Label(string name, Transform parent, string text = "")
	{
		var label = Obj(name, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static Button Btn(string name, Transform parent)
	{
		var go = Obj(name, parent);
		var button = go.AddComponent<Button>();
		// Every button gets ButtonTapAudio, including the template buttons inside prefabs.
		go.AddComponent<ButtonTapAudio>();
		return button;
	}

	static TextMesh Mesh3D(string name, Transform parent) => Obj(name, parent).AddComponent<TextMesh>();
	/// <summary>
	/// The clip's name is what Program prints when the host reports a sound starting.
	/// </summary>
	static AudioClip Clip(string name) => new AudioClip { name = name };

	static MeshRenderer Look(GameObject go, string material)
	{
		var renderer = go.AddComponent<MeshRenderer>();
		renderer.sharedMaterial = new Material(material);
		return renderer;
	}

	/// <summary>
	/// MeshCollider, which the floor uses, passes this constraint, so it derives from BoxCollider
	/// here; size and trigger flag are set the same way for both.
	/// </summary>
	static T Box<T>(GameObject go, Vector3 size, bool trigger = false) where T : BoxCollider
	{
		var box = go.AddComponent<T>();
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}

	static void BuildStart()
	{
		// App holds the components that the level's code looks up through Dependencies.Get, such
		// as Persistent, SceneLoader, Purchaser and GenericDialogManager.
		var app = Obj("App");
		app.AddComponent<Startup>();
		app.AddComponent<Persistent>();
		var audio = app.AddComponent<AudioPlayer>();
		// One SFX entry per AudioPlayer.ID, each with a clip named after its id, so a lookup by
		// any id finds an entry.
		audio.SfxDatas = Enum.GetValues<AudioPlayer.ID>().Select(id => new AudioPlayer.SfxData { Id = id, Clip = Clip(id.ToString()) }).ToList();
		var music = app.AddComponent<MusicPlayer>();
		// The AudioSource here and the AudioLowPassFilter on the next line are not added, so
		// GetComponent relies on them already being on App after the AddComponent calls above; the
		// chained assignment gives MenuMusic and the source the same clip.
		music.MenuMusic = app.GetComponent<AudioSource>().clip = Clip("Music");
		app.GetComponent<AudioLowPassFilter>().enabled = false;
		app.AddComponent<SocialWrapper>();
		app.AddComponent<GoogleAnalyticsV3>();
		app.AddComponent<TrackingWrapper>();
		app.AddComponent<Purchaser>().LoadingSpinnerPrefab = Prefab("LoadingSpinner");

		var dialogs = app.AddComponent<GenericDialogManager>();
		// The dialog template holds a Message label and an OK button whose child Label reads OK.
		dialogs.DialogPrefab = Prefab("Dialog");
		Label("Message", dialogs.DialogPrefab.transform);
		Label("Label", Btn("OkButton", dialogs.DialogPrefab.transform).transform, "OK");
		dialogs.LoadingScreenPrefab = Prefab("LoadingScreen");
		// The path selector template holds a layout with one PathButton, which carries the path-id
		// link, an Anim and a label.
		var selector = Prefab("PathSelector").AddComponent<TimeTrialSelector>();
		dialogs.TimeTrialPathSelectorPrefab = selector.gameObject;
		selector.ButtonLayout = Obj("Layout", selector.transform).AddComponent<LayoutGroup>();
		var pathButton = Btn("PathButton", selector.ButtonLayout.transform).gameObject;
		pathButton.AddComponent<TimeTrialPathIdLink>();
		pathButton.AddComponent<Anim>();
		Label("Label", pathButton.transform);

		app.AddComponent<SceneLoader>();
		var achievements = app.AddComponent<AchievementsManager>();
		// One AchievementData per AchievementType value, holding only its Id.
		achievements.AchievementConf = Enum.GetValues<AchievementType>().Select(id => new AchievementData { Id = id }).ToList();
		achievements.AchievedPrefab = Prefab("AchievementPopup");
		achievements.AchievedPrefab.AddComponent<TextEffectAnimator>();
		// The achievement popup plays the AchievementCompleted sound through PlayAudio.
		achievements.AchievedPrefab.AddComponent<PlayAudio>().Id = AudioPlayer.ID.AchievementCompleted;
		Label("AchiName", achievements.AchievedPrefab.transform);

		// Loader names Level by the name registered in Start, so renaming either one breaks the
		// load.
		Obj("Loader").AddComponent<LoadScene>().Scene = "Level";
	}

	static void BuildLevel()
	{
		var floor = Obj("Floor");
		// The floor collider is 100 by 100 wide and 0.1 high.
		Box<MeshCollider>(floor, new Vector3(100, 0.1f, 100));
		// Index 0 points at the single lightmap set three lines below.
		Look(floor, "Concrete").lightmapIndex = 0;
		var lightmap = new Texture2D(4, 4) { name = "Lightmap" };
		// i % 4 and i / 4 walk all 16 pixels row by row, for example i = 6 is pixel (2, 1); every
		// pixel gets the same colour.
		for (int i = 0; i < 16; i++) lightmap.SetPixel(i % 4, i / 4, new Color(0.6f, 0.6f, 0.5f));
		LightmapSettings.lightmaps = new[] { new LightmapData { lightmapFar = lightmap } };
		// Four probes, each a default SphericalHarmonicsL2.
		LightmapSettings.lightProbes = new LightProbes { bakedProbes = new SphericalHarmonicsL2[4] };
		Obj("LightProbes").AddComponent<LightProbeModifierApplier>();
		var touch = Obj("TouchInput");
		touch.AddComponent<TouchInput>();
		touch.AddComponent<CustomInput>();

		// The controls, seen by an orthographic camera far above the level: one unit is one pixel.
		var controls = Obj("ControlsCamera", null, 0, 1000, 0).AddComponent<Camera>();
		// An orthographicSize of half the screen height makes the view Screen.height units tall,
		// so a unit matches a pixel.
		controls.orthographic = true;
		controls.orthographicSize = Screen.height / 2;
		JoyStick Lever(string name, float px)
		{
			// Subtracting 640 and 360 puts pixel (640, 360), the middle of a 1280 by 720 screen,
			// at the camera's centre; DriveLever at 1100 ends at (460, -160). A local z of 10 puts
			// the controls in front of the camera.
			var go = Obj(name, controls.transform, px - 640, 200 - 360, 10);
			// Each lever's touch box is 120 by 240 units, which are pixels under this camera.
			Box<BoxCollider>(go, new Vector3(120, 240, 10));
			return go.AddComponent<JoyStick>();
		}
		var driveLever = Lever("DriveLever", 1100);
		var forkLever = Lever("ForkLever", 960);
		var wheelObj = Obj("Wheel", controls.transform, 200 - 640, 200 - 360, 10);
		Box<BoxCollider>(wheelObj, new Vector3(240, 240, 10));
		var wheel = wheelObj.AddComponent<SteeringWheel>();
		// Switch ends at (320, 60), straight above ForkLever at x 320.
		var switchObj = Obj("Switch", controls.transform, 960 - 640, 420 - 360, 10);
		Box<BoxCollider>(switchObj, new Vector3(100, 100, 10));
		var reversal = switchObj.AddComponent<Switch>();

		// BuildHud must come after BuildCargo because it finds Zone1 by name.
		BuildForklift(driveLever, forkLever, wheel);
		BuildCargo();
		BuildHud(reversal);

		var trial = Obj("TimeTrial").AddComponent<TimeTrial>();
		// Each path gets three trigger checkpoints at x 10, 20 and 30, with z at 5 times the path
		// id's value, so each path lies in its own row.
		foreach (var id in new[] { TimeTrialPathId.ShortPath, TimeTrialPathId.SpinningPath, TimeTrialPathId.LongPath, TimeTrialPathId.StuntPath })
		{
			var path = Obj(id.ToString(), trial.transform);
			for (int i = 1; i <= 3; i++) Box<BoxCollider>(Obj("Checkpoint" + i, path.transform, 10 * i, 0, 5 * (int)id), new Vector3(4, 3, 1), true);
		}
		var secret = Obj("SecretRoom", null, 40, 0, 40);
		Box<BoxCollider>(secret, new Vector3(5, 3, 5), true);
		secret.AddComponent<SecretRoom>();

		var shadow = Obj("ShadowCamera", null, 0, 20, 0);
		// Turning 90 degrees about x makes the camera look straight down from 20 units up.
		shadow.transform.rotation = Quaternion.Euler(90, 0, 0);
		shadow.AddComponent<ShadowRenderer>().ReplaceShader = new Shader { name = "ShadowReplace" };
		Obj("ShadowProjector", shadow.transform).AddComponent<Projector>().material = new Material("ShadowProjector");
	}

	static void BuildForklift(JoyStick driveLever, JoyStick forkLever, SteeringWheel wheel)
	{
		var forklift = Obj("Forklift");
		forklift.tag = "Player";
		forklift.AddComponent<Rigidbody>();
		// The 1.2 by 2 by 2.5 box is raised by 1, half its height, so its bottom sits at the
		// forklift's origin.
		Box<BoxCollider>(forklift, new Vector3(1.2f, 2, 2.5f)).center = new Vector3(0, 1, 0);
		var body = Obj("Body", forklift.transform, 0, 1, 0);
		Look(body, "Paint");
		body.AddComponent<SetLightprobeTransform>();
		var fork = Obj("Fork", forklift.transform, 0, 0.2f, 1.5f);
		// Pallet checks this tag: a collision with a Fork-tagged collider starts the pallet's
		// delivery timer and sends PalletForked, and the end of that contact sends PalletDrop.
		fork.tag = "Fork";
		Box<BoxCollider>(fork, new Vector3(1, 0.1f, 1.2f));
		// ForkTip is 0.6 ahead of the fork's centre, half the fork's 1.2 length, so it marks the
		// front edge.
		var forkTip = Obj("ForkTip", fork.transform, 0, 0, 0.6f);

		// Player and ForkliftController share one fork transform; the controller clamps its local
		// y between ForkMinY and ForkMaxY, 0 and 2.5 by default, starting here from 0.2.
		var player = forklift.AddComponent<Player>();
		player.Fork = fork.transform;
		player.ForkTip = forkTip.transform;
		var controller = forklift.AddComponent<ForkliftController>();
		controller.DriveLever = driveLever;
		controller.ForkLever = forkLever;
		controller.Wheel = wheel;
		controller.Fork = fork.transform;

		var engine = forklift.AddComponent<EngineAudio>();
		engine.Forklift = controller;
		// The forklift's AudioSource is read back rather than added; the reverse beep gets a
		// second source on the Beeper child.
		engine.EngineSource = forklift.GetComponent<AudioSource>();
		engine.EngineSource.clip = Clip("Engine");
		engine.ReverseBeepSource = Obj("Beeper", forklift.transform).AddComponent<AudioSource>();
		engine.ReverseBeepSource.clip = Clip("ReverseBeep");
		var crash = forklift.AddComponent<CollisionAudioExtra>();
		crash.AudioSource = Obj("CrashAudio", forklift.transform).AddComponent<AudioSource>();
		crash.AudioClips = new List<AudioClip> { Clip("Crash1"), Clip("Crash2") };

		var lighting = forklift.AddComponent<LightmapLightApproximatorV2>();
		// AffectedRenderers starts empty and AffectAllChildren is set; the two ray points sit 0.8
		// ahead of and behind the centre, at height 0.5.
		lighting.AffectedRenderers = new List<Renderer>();
		lighting.AffectAllChildren = true;
		lighting.RayCasterTransforms = new List<Transform> { Obj("RayFront", forklift.transform, 0, 0.5f, 0.8f).transform, Obj("RayBack", forklift.transform, 0, 0.5f, -0.8f).transform };

		// The customizable slots show the parts of CustomizeSettings.
		var custom = Obj("Customization");
		var parts = custom.AddComponent<CustomizeMap>();
		var textures = custom.AddComponent<CustomizeTextureMap>();
		// Skip(1) leaves out Invalid, the first Customizables value, so each of the other eleven
		// values gets a prefab named after it.
		foreach (var id in Enum.GetValues<Customizables>().Skip(1))
			parts.Pairs.Add(new CustomizeMap.Pair { Key = id, Value = Prefab(id.ToString()) });
		// Only the two patterned decals get a texture; NoDecals gets none.
		foreach (var id in new[] { Customizables.FlamesDecals, Customizables.RainbowDecals })
			textures.Pairs.Add(new CustomizeTextureMap.Pair { Key = id, Value = new Texture { name = id.ToString() } });
		void Slot(string name, CustomizablePosition position, Transform parent, float y)
		{
			var slot = Obj(name, parent, 0, y, 0).AddComponent<CustomizablePart>();
			slot.PositionType = position;
			// A Decals slot gets a renderer and switches only its texture.
			if (position == CustomizablePosition.Decals)
			{
				Look(slot.gameObject, "Decals");
				slot.SwitchTextureOnly = true;
			}
		}
		// Hat and spoiler slots sit 2.2 and 1.8 above the forklift's origin; the fork slot is a
		// child of the fork, so it rises with it.
		Slot("HatSlot", CustomizablePosition.Hat, forklift.transform, 2.2f);
		Slot("SpoilerSlot", CustomizablePosition.Spoiler, forklift.transform, 1.8f);
		Slot("ForkSlot", CustomizablePosition.Fork, fork.transform, 0);
		Slot("DecalsSlot", CustomizablePosition.Decals, body.transform, 0);

		var chase = Obj("ChaseCamera", null, 0, 2, -3);
		// Tagged MainCamera, so Camera.main gives this camera; it starts 2 up and 3 behind the
		// world origin.
		chase.tag = "MainCamera";
		chase.AddComponent<Camera>();
		chase.AddComponent<ChaseCamera>();
		Obj("CinematicCamera").AddComponent<CinematicCamera>();
		// The first-person camera takes its position from a mount on the forklift, 2 up and 0.3
		// forward.
		Obj("FPVCamera").AddComponent<FPVCamera>().CamPosition = Obj("FPVMount", forklift.transform, 0, 2, 0.3f).transform;
		Obj("ForkCamera").AddComponent<ForkCamera>();
	}

	static void BuildCargo()
	{
		var map = Obj("Cargo").AddComponent<PalletMap>();
		// One template per PalletType; all are named Pallet and told apart by a child named after
		// the type, which carries the Wood look.
		foreach (var type in Enum.GetValues<PalletMap.PalletType>())
		{
			var prefab = Prefab("Pallet");
			prefab.AddComponent<Rigidbody>();
			// The 1-high box is centred at 0.5, so its bottom is at the pallet's origin.
			Box<BoxCollider>(prefab, new Vector3(1.2f, 1, 1.2f)).center = new Vector3(0, 0.5f, 0);
			Look(Obj(type.ToString(), prefab.transform), "Wood");
			prefab.AddComponent<Pallet>().VisualCenter = Obj("Center", prefab.transform, 0, 0.5f, 0).transform;
			var crash = prefab.AddComponent<CollisionAudioExtra>();
			crash.AudioSource = prefab.AddComponent<AudioSource>();
			crash.AudioClips = new List<AudioClip> { Clip("WoodHit") };
			// ObjectMap reads Pairs only in Awake, so pairs must be in place before it runs;
			// PalletManager looks these templates up by type.
			map.Pairs.Add(new PalletMap.Pair { Key = type, Value = prefab });
		}

		var missions = Obj("Missions").AddComponent<PalletManager>();
		missions.PalletMap = map;
		// Pallets spawn at one of two points, 5 either side of x 0 at z 10.
		missions.SpawnPoints = new List<Transform> { Obj("SpawnA", null, 5, 0, 10).transform, Obj("SpawnB", null, -5, 0, 10).transform };
		missions.DeliveryZones = new List<Collider>();
		foreach (var (name, x) in new[] { ("Zone1", 10), ("Zone2", -10) })
			missions.DeliveryZones.Add(Box<BoxCollider>(Obj(name, null, x, 0, -10), new Vector3(3, 2, 3), true));

		var fx = Obj("Effects").AddComponent<FXManager>();
		fx.PalletDestroyedPrefab = Prefab("Debris");
		fx.PalletDeliveredPrefab = Prefab("DeliveredFx");
		// The delivered-effect template holds an empty PalletContainer child.
		Obj("PalletContainer", fx.PalletDeliveredPrefab.transform);
		fx.PalletFxPrefab = Prefab("Glow");
		var glow = fx.PalletFxPrefab.AddComponent<AdvancedGlowEffect>();
		glow.EffectMaterial = new Material("Glow");
		// 1 << 8 is 256, only bit 8 set.
		glow.AssignLayer = 1 << 8;
	}

	static void BuildHud(Switch reversal)
	{
		var canvas = Obj("Canvas");
		canvas.tag = "Canvas";
		canvas.AddComponent<Canvas>();
		((RectTransform)canvas.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
		var hud = Obj("Hud", canvas.transform).AddComponent<Hud>();
		// Each widget gets an Anim and is added to HideOnMenu.
		Text Widget(string name)
		{
			var text = Label(name, hud.transform);
			text.gameObject.AddComponent<Anim>();
			hud.HideOnMenu.Add(text.gameObject);
			return text;
		}
		// HideOnMenu must exist before the first Widget call below adds to it; the local function
		// above runs only when called.
		hud.HideOnMenu = new List<GameObject>();
		hud.MissionObjectiveText = Widget("MissionText");
		hud.PalletsDeliveredText = Widget("PalletsText");
		hud.ScoreText = Widget("ScoreText");
		hud.RankText = Widget("RankText");
		// The pallet time labels are plain, with no Anim and not in HideOnMenu.
		hud.PalletTimeText = Label("PalletTime", hud.transform);
		hud.PalletTimeFractionText = Label("PalletTimeFraction", hud.transform);
		hud.GameMenuButton = Btn("MenuButton", hud.transform);
		hud.GameMenuButton.gameObject.AddComponent<Anim>();
		// The menu button gets the widget treatment by hand, because Widget only makes labels.
		hud.HideOnMenu.Add(hud.GameMenuButton.gameObject);

		hud.TimeTrial = Obj("TimeTrialHud", hud.transform).AddComponent<TimeTrialHud>();
		hud.TimeTrial.TimeText = Label("TrialTime", hud.TimeTrial.transform);
		hud.TimeTrial.TimeFractionText = Label("TrialTimeFraction", hud.TimeTrial.transform);
		hud.TimeTrial.BestTimeText = Label("BestTime", hud.TimeTrial.transform);
		hud.TimeTrial.CheckpointText = Label("Checkpoints", hud.TimeTrial.transform);

		var marker = Obj("ZoneMarker", hud.transform).AddComponent<GuiFollowTransform>();
		// The marker follows Zone1 only, found by name among the objects BuildCargo made.
		marker.Follow = GameObject.Find("Zone1").transform;
		marker.DoDistanceScale = true;
		var stripes = Obj("Stripes", canvas.transform);
		stripes.AddComponent<RawImage>().texture = new Texture { name = "Stripes" };
		stripes.AddComponent<RawImageScroller>().ScrollDir = 0.1f;

		var tutorial = Obj("Instructions", canvas.transform).AddComponent<Instructions>();
		tutorial.Steps = Enumerable.Range(1, 3).Select(i => Obj("Step" + i, tutorial.transform)).ToList();
		// One Next-button offset per step: three steps, three offsets.
		tutorial.NextBtnOffset = new List<Vector2> { new Vector2(0, -200), new Vector2(200, -200), new Vector2(0, -250) };
		tutorial.NextBtn = Btn("NextButton", tutorial.transform);
		Label("Label", tutorial.NextBtn.transform, "Next");
		// The tutorial gets the reversal switch built with the controls.
		tutorial.ReversalSwitch = reversal;

		var menu = Prefab("GameMenu").AddComponent<GameMenu>();
		menu.ResumeBtn = Btn("Resume", menu.transform);
		menu.TimeTrialBtn = Btn("TimeTrial", menu.transform);
		menu.TutorialBtn = Btn("Tutorial", menu.transform);
		menu.SoundBtn = Btn("Sound", menu.transform);
		menu.MusicBtn = Btn("Music", menu.transform);
		menu.PowerSaveBtn = Btn("PowerSave", menu.transform);
		menu.RestorePurchasesBtn = Btn("RestorePurchases", menu.transform);
		// One IAPButton per ProductId: NoAds is named NoAds, hides once bought and uses the
		// no_ads_btn key, and every other product is named Buy plus its id and uses unlock_btn.
		foreach (var id in Enum.GetValues<ProductId>())
		{
			var button = Btn(id == ProductId.NoAds ? "NoAds" : "Buy" + id, menu.transform).gameObject.AddComponent<IAPButton>();
			button.ProductId = id;
			button.HideOnBuy = id == ProductId.NoAds;
			button.TextKey = id == ProductId.NoAds ? "no_ads_btn" : "unlock_btn";
			Label("Label", button.transform);
		}
		hud.GameMenuPrefab = menu.gameObject;

		var popup = Prefab("DeliveredPopup");
		// Link is how the code that spawns a copy hands it its data.
		popup.AddComponent<Link>();
		popup.AddComponent<PalletDeliveredPopup>();
		popup.AddComponent<TextEffectAnimator>();
		// The delivered popup carries a title and three label-value pairs as TextMeshes.
		var stats = popup.AddComponent<PalletDeliveredPopup3D>();
		stats.Title = Mesh3D("Title", popup.transform);
		stats.Stats1 = Mesh3D("Stats1", popup.transform);
		stats.Stats2 = Mesh3D("Stats2", popup.transform);
		stats.Stats3 = Mesh3D("Stats3", popup.transform);
		stats.StatsValue1 = Mesh3D("StatsValue1", popup.transform);
		stats.StatsValue2 = Mesh3D("StatsValue2", popup.transform);
		stats.StatsValue3 = Mesh3D("StatsValue3", popup.transform);
		hud.PalletDeliveredPrefab = popup;

		var result = Prefab("TimeTrialResult");
		result.AddComponent<Link>();
		var resultView = result.AddComponent<TimeTrialResult>();
		resultView.TimeText = Label("Time", result.transform);
		resultView.PriorTimeText = Label("PriorTime", result.transform);
		resultView.RecordText = Label("Record", result.transform);
		resultView.RetryBtn = Btn("Retry", result.transform);
		resultView.CloseBtn = Btn("Close", result.transform);
		resultView.SocialBtn = Btn("Social", result.transform);
		hud.TimeTrialResultPrefab = result;

		var praise = Prefab("Praise");
		praise.AddComponent<Link>();
		var flavor = praise.AddComponent<PalletDeliveredFlavorText>();
		// Two colours and two phrases, each phrase with its own clip.
		flavor.Colors = new List<Color> { Color.white, new Color(1, 0.8f, 0) };
		flavor.Phrases = new List<PalletDeliveredFlavorText.PhraseData>
		{
			new PalletDeliveredFlavorText.PhraseData { Text = "Good job!", Audio = Clip("GoodJob") },
			new PalletDeliveredFlavorText.PhraseData { Text = "Well done!", Audio = Clip("WellDone") },
		};
		praise.AddComponent<TextEffectAnimator>();
		Label("Text", praise.transform);
		hud.PalletDeliveredFlavorTextPrefab = praise;

		// AnimatedText is a bare template: a TextEffectAnimator and one Text child.
		hud.AnimatedTextPrefab = Prefab("AnimatedText");
		hud.AnimatedTextPrefab.AddComponent<TextEffectAnimator>();
		Label("Text", hud.AnimatedTextPrefab.transform);
	}
}
