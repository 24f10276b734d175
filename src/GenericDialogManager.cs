/*
 * Queues message dialogs on the scene canvas and shows one at a time; it also spawns loading
 * screens and the time trial path selector there. AddMessage enqueues a dialog and returns a
 * promise, and the dialog's button resolves it, destroys the dialog and opens the next one in the
 * queue.
 */
using System.Collections.Generic;
using devm;
using Promises;
using UnityEngine;
using UnityEngine.UI;

public class GenericDialogManager : MonoBehaviour
{
	public GameObject DialogPrefab;
	public GameObject TimeTrialPathSelectorPrefab;
	public GameObject LoadingScreenPrefab;

	private GameObject canvas;
	
	private class Dialog
	{
		public Deferred<string> Deffered;
		public GameObject GameObj;
		public string Message;
	}
	
	private List<Dialog> queue = new List<Dialog>();

	private void Awake()
	{
		Dependencies.Set(this);
	}
	
	public Promise<string> AddMessage(string message)
	{
		var deferred = new Deferred<string>();
		var promise = deferred.Promise();

		var dialog = new Dialog();
		dialog.Message = message;
		dialog.Deffered = deferred;
		queue.Add(dialog);
		
		// Only the first queued dialog opens here; later ones wait for OnButton to open them in
		// order.
		if (queue.Count == 1)
		{
			OpenDialog(dialog);
		}

		return promise;
	}

	public GameObject Canvas
	{
		get {
			// Looked up by tag on first use and cached, and looked up again if the cached object
			// was destroyed.
			if (canvas == null)
			{
				canvas = GameObject.FindGameObjectWithTag("Canvas");
			}
			return canvas;
		}
	}

	private void OpenDialog(Dialog dialog)
	{
		GameObject go = Instantiate(DialogPrefab);
		go.transform.SetParent(Canvas.transform, false);

		go.transform.FindChild("Message").GetComponent<Text>().text = dialog.Message;
		go.GetComponentInChildren<Button>().onClick.AddListener(() => OnButton(dialog));

		dialog.GameObj = go;
	}

	public GameObject OpenLoadingScreen()
	{
		GameObject go = Instantiate(LoadingScreenPrefab);
		go.transform.SetParent(Canvas.transform, false);

		return go;
	}


	private void OnButton(Dialog dialog)
	{
		dialog.Deffered.Resolve(dialog.Message);
		Destroy(dialog.GameObj);

		if (queue.Contains(dialog))
		{
			queue.Remove(dialog);
		}

		// The dialog just closed was removed, so queue[0] is the next one waiting.
		if (queue.Count > 0)
		{
			OpenDialog(queue[0]);
		}
	}
	
	public Promise<TimeTrialPathId> OpenTimeTrialPathSelector()
	{
		GameObject go = Instantiate(TimeTrialPathSelectorPrefab);
		go.transform.SetParent(Canvas.transform, false);

		return go.GetComponent<TimeTrialSelector>().Populate();
	}
}
