/*
 * Runs a step-by-step tutorial for players who have no deliveries and are not in a time trial;
 * otherwise it hides itself. On that first run it stores the forklift's pose and disables
 * PalletManager, and it restores both once the last step is passed. Restart can replay the steps,
 * and each completion puts the reversal switch back to its state at Restart.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Instructions : MonoBehaviour
{
	public List<GameObject> Steps;
	public List<Vector2> NextBtnOffset;
	public Button NextBtn;

	[Space]
	public Switch ReversalSwitch;

	private int stepIndex;
	private bool reversalStatus;

	private bool noobMode;
	private Vector3 orgForkPos;
	private Quaternion orgForkRot;
	private string nextLabel;

	private void Start()
	{
		Dependencies.Set(this);
		nextLabel = NextBtn.GetComponentInChildren<Text>().text;

		var persistent = Dependencies.Get<Persistent>();

		if (persistent.SavedData.PalletsDelivered > 0 || persistent.TimeTrialPath != TimeTrialPathId.None)
		{
			gameObject.SetActive(false);
		}
		else
		{
			orgForkPos = Dependencies.Get<Player>().transform.position;
			orgForkRot = Dependencies.Get<Player>().transform.rotation;
			Dependencies.Get<PalletManager>().enabled = false;

			noobMode = true;

			Restart();
		}
		NextBtn.onClick.AddListener(OnBtn);
	}

	public void Restart()
	{
		gameObject.SetActive(true);
		stepIndex = 0;
		reversalStatus = ReversalSwitch.Status;
		UpdateSteps();
	}

	private void UpdateSteps()
	{
		for (int i = 0; i < Steps.Count; i++)
		{
			Steps[i].SetActive(i == stepIndex);
		}

		// NextBtnOffset is indexed by step, so it needs an entry for every step.
		var pos = NextBtnOffset[stepIndex];

		// The button starts 600 units below its target and slides up over 0.4 s after a 0.25 s
		// delay.
		NextBtn.transform.localPosition = new Vector2(pos.x, pos.y - 600.0f);
		var tweener = NextBtn.transform.DOLocalMoveY(pos.y, 0.4f);
		tweener.SetDelay(0.25f);
		tweener.SetEase(Ease.OutCubic);

		// On the last step the button reads as done, and the next press reaches Complete.
		if (stepIndex >= Steps.Count - 1)
		{
			NextBtn.GetComponentInChildren<Text>().text = Localization.Get("done_btn");
		}
		else
		{
			NextBtn.GetComponentInChildren<Text>().text = nextLabel;
		}
	}

	private void OnBtn()
	{
		stepIndex++;

		if (stepIndex >= Steps.Count)
		{
			Complete();
		}
		else
		{
			UpdateSteps();
		}
	}

	private void Complete()
	{
		ReversalSwitch.Status = reversalStatus;
		ReversalSwitch.UpdateAngle();

		gameObject.SetActive(false);

		if (noobMode)
		{
			Dependencies.Get<Player>().transform.position = orgForkPos;
			Dependencies.Get<Player>().transform.rotation = orgForkRot;
			Dependencies.Get<PalletManager>().enabled = true;

			noobMode = false;
		}
	}
}
