using System;
using System.Collections;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example's game on a fresh save for each test and runs its commands.</summary>
public abstract class GameTest : IDisposable
{
	protected readonly string PrefsFile = Path.GetTempFileName();

	protected GameTest()
	{
		File.Delete(PrefsFile);
		Start();
	}

	/// <summary>Starts the game as a new run of the example would; static state of the last run goes.</summary>
	protected void Start()
	{
		((IList)typeof(MeventDispatcher<Mevent>).GetField("listeners", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(MeventDispatcher<Mevent>.Instance)).Clear();
		foreach (var name in new[] { "m_StoreController", "m_StoreExtensionProvider" })
			typeof(Purchaser).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Social.Reports.Clear();
		UnityEngine.Analytics.Analytics.Events.Clear();
		Scenes.Start(PrefsFile);
	}

	/// <summary>Runs the example's commands; gives what they printed.</summary>
	protected string Run(params string[] lines)
	{
		var output = new StringWriter();
		foreach (var line in lines) Program.Run(line, output);
		return output.ToString();
	}

	protected string Show() => Run("show");

	/// <summary>Runs the commands; gives the sounds that started, one a line, as the example prints them.</summary>
	protected string Sounds(params string[] lines)
	{
		var sounds = new StringWriter();
		Action<AudioClip> print = clip => sounds.WriteLine("sound: " + clip?.name);
		Host.SoundStarted += print;
		Run(lines);
		Host.SoundStarted -= print;
		return sounds.ToString();
	}

	/// <summary>Into the level, through the tutorial's Next steps when it is shown.</summary>
	protected void SkipTutorial() => Run("wait 1", "press NextButton", "press NextButton", "press NextButton", "wait 0.5");

	protected static T Get<T>() where T : class => Dependencies.Get<T>();
	protected static GameObject Find(string name) => Host.Find(name);

	public void Dispose()
	{
		Assert.Empty(Host.Errors);
		File.Delete(PrefsFile);
	}
}
