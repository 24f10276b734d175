/*
 * Builds the time trial path menu and returns a promise resolved with the chosen path, after which
 * the whole selector is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using devm;
using devm.gui;
using UnityEngine;
using UnityEngine.UI;
using Promises;

public class TimeTrialSelector : MonoBehaviour
{
	public GameObject ButtonGameObj;
	public LayoutGroup ButtonLayout;

	void Start()
	{
		
	}
	
	public Promise<TimeTrialPathId> Populate()
	{
		Deferred<TimeTrialPathId> def = new Deferred<TimeTrialPathId>();

		var go = GetComponentInChildren<TimeTrialPathIdLink>().gameObject;

		// Moved off to the side so the buttons stay out of view until LayoutDelay animates them
		// in.
		ButtonLayout.transform.localPosition = new Vector3(2000.0f, 0.0f, 0.0f);
		
		var ids = new[] {
			TimeTrialPathId.ShortPath,
			TimeTrialPathId.SpinningPath,
			TimeTrialPathId.LongPath,
			TimeTrialPathId.StuntPath,
		};

		var buttons = new List<GameObject>();
		
		foreach (var id in ids)
		{
			var btnGameObj = Instantiate(go);
			btnGameObj.transform.SetParent(ButtonLayout.transform, false);
			btnGameObj.GetComponentInChildren<Text>().text = Localization.Get(id.ToString());
			var localId = id;
			btnGameObj.GetComponentInChildren<Button>().onClick.AddListener(() =>
			{
				Debug.Log(localId);
				def.Resolve(localId);
				Destroy(gameObject);
			});

			buttons.Add(btnGameObj);
		}

		// The template is destroyed only after every clone has been made from it.
		Destroy(go);

		StartCoroutine(LayoutDelay(buttons));

		return def.Promise();
	}

	private IEnumerator LayoutDelay(List<GameObject> buttons)
	{
		// Waiting one frame lets the layout group place the buttons; the group is then disabled so
		// each Anim can move them, starting 0.1 s apart.
		yield return null;
		
		ButtonLayout.enabled = false;

		float delay = 0.0f;
		foreach (var go in buttons)
		{
			var anim = go.GetComponent<Anim>();
			anim.Delay = delay;
			anim.StartAnim(Anim.InOut.In);

			delay += 0.10f;
		}
		
		ButtonLayout.transform.localPosition = Vector3.zero;
	}
}
