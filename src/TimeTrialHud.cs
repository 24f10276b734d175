/*
 * Time trial readout: it shows the best time for the current path once at Start, then the running
 * stopwatch and checkpoint progress each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeTrialHud : MonoBehaviour
{
    public Text TimeText;
    public Text TimeFractionText;
    public Text BestTimeText;
    public Text CheckpointText;

	private void Start()
	{
		var persistent = Dependencies.Get<Persistent>();
		float time = persistent.SavedData.GetTime(persistent.TimeTrialPath);

		// A negative stored time means there is no record yet, so nothing is shown.
		if (time < 0.0f)
		{
			BestTimeText.text = string.Empty;
		}
		else
        {
			BestTimeText.text = "(" + StopWatch.FormatTime(time) + ")";
        }

	}

    void Update()
    {
        TimeTrial timeTrial = Dependencies.Get<TimeTrial>();

        TimeText.text = timeTrial.StopWatch.TimeFormatted;
        // Millis / 10 gives hundredths, e.g. 457 ms shows 45.
        TimeFractionText.text = ":" + StopWatch.AddZero(timeTrial.StopWatch.Millis / 10);
        CheckpointText.text = string.Format("{0}/{1}", timeTrial.CheckpointsCompleted, timeTrial.CheckpointCount - 1);
    }
}
