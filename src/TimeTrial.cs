using UnityEngine;

/// <summary>
/// Times a run through the checkpoints of the chosen path. Each path is a child named after its
/// TimeTrialPathId, with its checkpoints in order as children.
/// </summary>
public class TimeTrial : MonoBehaviour
{
	public StopWatch StopWatch = new StopWatch();

	public int CheckpointsCompleted { get; private set; }

	public int CheckpointCount
	{
		get { return path.childCount; }
	}

	private TimeTrialPathId pathId;
	// Null in a normal level.
	private Transform path;
	private int nextCheckpoint;

	private void Awake()
	{
		Dependencies.Set(this);
	}

	private void Start()
	{
		pathId = Dependencies.Get<Persistent>().TimeTrialPath;
		path = transform.Find(pathId.ToString());

		for (int i = 0; i < transform.childCount; i++)
		{
			transform.GetChild(i).gameObject.SetActive(transform.GetChild(i) == path);
		}
	}

	/// <summary>
	/// Called when the forklift enters a trigger; anything but the next checkpoint is ignored.
	/// </summary>
	public void CheckpointEntered(Transform checkpoint)
	{
		if (path == null || nextCheckpoint >= path.childCount || checkpoint != path.GetChild(nextCheckpoint))
		{
			return;
		}

		var audioPlayer = Dependencies.Get<AudioPlayer>();

		// The first checkpoint is the start line.
		if (nextCheckpoint == 0)
		{
			StopWatch.Start();
		}
		else
		{
			CheckpointsCompleted++;
			audioPlayer.Play(AudioPlayer.ID.CheckpointReached);
		}

		nextCheckpoint++;

		if (CheckpointsCompleted == CheckpointCount - 1)
		{
			StopWatch.Stop();

			var persistent = Dependencies.Get<Persistent>();
			float time = StopWatch.Seconds;
			float priorRecord = persistent.SavedData.GetTime(pathId);

			// A negative prior record means there was none yet.
			if (priorRecord < 0.0f || time < priorRecord)
			{
				persistent.SavedData.SetTime(pathId, time);
				persistent.Save();
			}

			Dependencies.Get<SocialWrapper>().SaveTime(pathId, time);
			audioPlayer.Play(AudioPlayer.ID.TimeTrialComplete);

			MeventDispatcher<Mevent>.Instance.Dispatch(new Mevent(Mevent.MeventType.TimeTrialCompleted)
			{
				TimeTrialPath = pathId,
				TimeTrialResult = time,
				TimeTrialPriorRecord = priorRecord
			});
		}
	}
}
