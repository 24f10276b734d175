/*
 * Drives the in-game HUD. It reacts to dispatched game events by updating the mission text, score
 * and rank, and it plays the mission-complete and new-rank sequences. It also shows the forked
 * pallet's elapsed time and opens the game menu or the time trial results. Opening the menu pauses
 * time, filters the music, hides the HideOnMenu objects and blocks forklift controls until the
 * panel is destroyed; Update detects that and undoes these changes. In time trial mode the score,
 * objective and rank texts are hidden and TimeTrialHud is shown instead.
 */
using System.Collections;
using System.Collections.Generic;
using devm;
using devm.gui;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

public class Hud : MonoBehaviour, IMeventListener<Mevent>
{
	public List<GameObject> HideOnMenu;

	public Button GameMenuButton;
	
	public Text MissionObjectiveText;
	public Text PalletsDeliveredText;
	public Text ScoreText;
	public Text RankText;
	public Text PalletTimeText;
	public Text PalletTimeFractionText;
	public TimeTrialHud TimeTrial;

	[Header("Prefabs")]
	public GameObject GameMenuPrefab;
	public GameObject PalletDeliveredPrefab;
	public GameObject TimeTrialResultPrefab;
	public GameObject PalletDeliveredFlavorTextPrefab;
	public GameObject AnimatedTextPrefab;
	
	/// <summary>
	/// The current menu or results panel; it is null when none is open, and only then are forklift
	/// controls allowed.
	/// </summary>
	private GameObject gameMenu;
	/// <summary>
	/// Set when a panel opens, so Update can tell that a panel was closed (destroyed) rather than
	/// never opened.
	/// </summary>
	private bool gameMenuWasOpen;
	
	private Pallet TargetPallet;
	private Transform canvasTrans;

	readonly char[] timeSep = new char[] { ':' };
	
	private void Awake()
	{
		Dependencies.Set(this);
		canvasTrans = GameObject.Find("Canvas").transform;
	}

	void Start()
	{
		GameMenuButton.onClick.AddListener(() =>
		{
			OpenSubMenu(GameMenuPrefab);
			ShowHideables(false);
		});

		MeventDispatcher<Mevent>.Instance.AddListener(this);

		bool isTimeTrial = Dependencies.Get<Persistent>().TimeTrialPath != TimeTrialPathId.None;
		TimeTrial.gameObject.SetActive(isTimeTrial);

		if (isTimeTrial)
		{
			PalletsDeliveredText.gameObject.SetActive(false);
			ScoreText.gameObject.SetActive(false);
			MissionObjectiveText.gameObject.SetActive(false);
			RankText.gameObject.SetActive(false);
		}
		else
		{
			UpdateRanks();
		}
	}

	private void OnDestroy()
	{
		MeventDispatcher<Mevent>.Instance.RemoveListener(this);

		// MusicPlayer may be null here, so the filter is reset only if it still exists.
		if (Dependencies.Get<MusicPlayer>() != null)
		{
			Dependencies.Get<MusicPlayer>().LowPassFilter = false;
		}
	}
	
	public void OnMevent(Mevent mevent)
	{
		if (mevent.Type == Mevent.MeventType.NewMission)
		{
			SavedData savedata = Dependencies.Get<Persistent>().SavedData;

			UpdateMissionObjective(Localization.Get("new_mission"));

			PalletsDeliveredText.text = Localization.Get("pallets_delivered", savedata.PalletsDelivered);
			ScoreText.text = Localization.Get("score", savedata.Score.ToString("N0"));

			TargetPallet = mevent.Pallet;
		}
		else if (mevent.Type == Mevent.MeventType.PalletForked)
		{
			string text = Localization.Get("pallet_" + mevent.Pallet.PalletType.ToString() + "_Mission");
			UpdateMissionObjective(text);
		}
		else if (mevent.Type == Mevent.MeventType.PalletDrop)
		{
			UpdateMissionObjective(Localization.Get("pallet_dropped"));
		}
		else if (mevent.Type == Mevent.MeventType.MissionCompleted)
		{
			UpdateMissionObjective(Localization.Get("mission_completed"));
			StartCoroutine(MissionCompleted(mevent));
		}
		else if (mevent.Type == Mevent.MeventType.TimeTrialCompleted)
		{
			// Results open without pausing time or filtering the music, unlike the game menu.
			GameObject go = OpenSubMenu(TimeTrialResultPrefab, false);
			go.GetComponent<Link>().Set(mevent);
			ShowHideables(false);
		}
		else if (mevent.Type == Mevent.MeventType.NewRank)
		{
			StartCoroutine(NewRank(mevent.Rank));
		}
	}

	private void UpdateRanks()
	{
		int nextRankScore;
		var nextRank = Promotions.GetNextRank(out nextRankScore);

		// A next-rank score of 0 is treated as no further rank, and the text is left blank.
		if (nextRankScore == 0)
		{
			RankText.text = string.Empty;
		}
		else
		{
			RankText.text = Localization.Get("next_rank", nextRankScore) + "\n\t" + nextRank.Name;
		}
	}
	
	private IEnumerator NewRank(RankConfig newRank)
	{
		// These waits use scaled Time.deltaTime, so they stall while an open menu holds the time
		// scale at 0.
		float time = 0.0f;
		while (time < 6.0f)
		{
			time += Time.deltaTime;
			yield return null;
		}

		GameObject go = Instantiate(AnimatedTextPrefab);
		go.GetComponent<TextEffectAnimator>().OverrideText = Localization.Get("new_rank_reached");
		go.GetComponentInChildren<Text>().color = Color.white;
		
		go.transform.SetParent(canvasTrans, false);
		go.transform.localScale = Vector3.one * 0.75f;

		time = 0.0f;
		while (time < 3.2f)
		{
			time += Time.deltaTime;
			yield return null;
		}
		
		go = Instantiate(AnimatedTextPrefab);
		go.GetComponent<TextEffectAnimator>().OverrideText = newRank.Name;
		go.GetComponentInChildren<Text>().color = Color.white;
		
		go.transform.SetParent(canvasTrans, false);
	}
	
	private IEnumerator MissionCompleted(Mevent mevent)
	{
		yield return null;
		yield return null;

		float time = 0.0f;
		
		GameObject goFlavor = Instantiate(PalletDeliveredFlavorTextPrefab);
		goFlavor.GetComponent<Link>().Set(mevent.Pallet);

		goFlavor.transform.SetParent(canvasTrans, false);

		while (time < 2.65f)
		{
			time += Time.deltaTime;
			yield return null;
		}

		GameObject go = Instantiate(PalletDeliveredPrefab);
		go.GetComponent<Link>().Set(mevent);
		go.transform.SetParent(GameObject.Find("ControlsCamera").transform, false);
		go.transform.localPosition = Vector3.zero;

		UpdateRanks();
	}

	void Update()
	{
		// gameMenu compares equal to null once Unity destroys the panel, so this runs once after a
		// panel closes and restores time, music and the hidden objects.
		if (gameMenuWasOpen && gameMenu == null)
		{
			ShowHideables(true);
			
			gameMenuWasOpen = false;
			Time.timeScale= 1.0f;
			Dependencies.Get<MusicPlayer>().LowPassFilter = false;
		}

		if (TargetPallet != null && TargetPallet.TimeSinceFirstForked > 0.0f)
		{
			// Expects three ':'-separated parts; e.g. for parts a:b:c it shows a:b and :c past 60
			// seconds, but only b and :c below that.
			string[] timeParts = StopWatch.FormatTime(TargetPallet.TimeSinceFirstForked, true).Split(timeSep);

			if (timeParts.Length > 2)
			{
				if (TargetPallet.TimeSinceFirstForked > 60.0f)
				{
					PalletTimeText.text = timeParts[0] + ":" + timeParts[1];
				}
				else
				{
					PalletTimeText.text = timeParts[1];
				}

				PalletTimeFractionText.text = ":" + timeParts[2];
			}
		}
		else
		{
			PalletTimeText.text = string.Empty;
			PalletTimeFractionText.text = string.Empty;
		}
		
		// Escape opens the menu only when no panel is open, so repeated presses do not stack
		// menus.
		if (Input.GetKeyDown(KeyCode.Escape) && gameMenu == null)
		{
			OpenSubMenu(GameMenuPrefab);
			ShowHideables(false);
		}
	}

	private void UpdateMissionObjective(string text)
	{
		MissionObjectiveText.text = text;
	}

	private void ShowHideables(bool b)
	{
		foreach (GameObject go in HideOnMenu)
		{
			// Inactive objects are skipped, so those disabled for time trial stay hidden and do
			// not animate.
			if (go.activeSelf)
			{
				go.GetComponent<Anim>().StartAnim(b ? Anim.InOut.In : Anim.InOut.Out);
			}
		}
	}

	public bool ForkliftControlsAllowed
	{
		get { return gameMenu == null; }
	}

	private GameObject OpenSubMenu(GameObject prefab, bool lowPassAndTimeScale = true)
	{
		gameMenu = Instantiate(prefab);
		// The panel is parented to the HUD's parent, beside the HUD rather than inside it.
		gameMenu.GetComponent<RectTransform>().SetParent(transform.parent, false);

		gameMenuWasOpen = true;

		if (lowPassAndTimeScale)
		{
			Time.timeScale = 0.0f;
			Dependencies.Get<MusicPlayer>().LowPassFilter = true;
		}

		return gameMenu;
	}
}
