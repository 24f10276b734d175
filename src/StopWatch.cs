using UnityEngine;

/// <summary>
/// Measures game time, which stops while the game is paused.
/// </summary>
public class StopWatch
{
	private float startTime;
	private float stopTime;
	private bool running;

	public void Start()
	{
		startTime = Time.time;
		running = true;
	}

	public void Stop()
	{
		if (running)
		{
			stopTime = Time.time;
			running = false;
		}
	}

	public float Seconds
	{
		get { return (running ? Time.time : stopTime) - startTime; }
	}

	public string TimeFormatted
	{
		get { return FormatTime(Seconds); }
	}

	/// <summary>
	/// The thousandths of the elapsed time, 0 to 999.
	/// </summary>
	public int Millis
	{
		get { return Mathf.FloorToInt(Seconds * 1000f) % 1000; }
	}

	/// <summary>
	/// "mm:ss", or "mm:ss:hh" with hundredths; 75.5 gives "01:15:50". A negative time (none yet)
	/// gives dashes.
	/// </summary>
	public static string FormatTime(float seconds, bool fraction = false)
	{
		if (seconds < 0f)
		{
			return fraction ? "--:--:--" : "--:--";
		}

		int hundredths = Mathf.FloorToInt(seconds * 100f);
		string text = AddZero(hundredths / 6000) + ":" + AddZero(hundredths / 100 % 60);

		return fraction ? text + ":" + AddZero(hundredths % 100) : text;
	}

	public static string AddZero(int i)
	{
		return i.ToString("00");
	}
}
