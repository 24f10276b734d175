// The host program: starts the game and feeds it the commands read from standard input, one a
// line; quits the application when the input ends. See README.md for the commands.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

public static class Program
{
	public static void Main(string[] args)
	{
		// Prints the name of each clip the host reports as started; a null clip prints an empty
		// name.
		Host.SoundStarted += clip => Console.WriteLine("sound: " + clip?.name);
		// Without an argument, the PlayerPrefs file defaults to playerprefs.json.
		Scenes.Start(args.Length > 0 ? args[0] : "playerprefs.json");
		string line;
		while ((line = Console.ReadLine()) != null) Run(line, Console.Out);
		// Reached once ReadLine returns null at the end of input; the quit message goes out
		// through the host before Main returns.
		Host.Broadcast("OnApplicationQuit");
	}

	/// <summary>Runs one command line; touches, keys and clicks run one frame so that it sees them.</summary>
	public static void Run(string line, TextWriter output)
	{
		// Splits on single spaces and drops empty entries, so repeated spaces do no harm and a
		// blank line does nothing.
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		// Invariant culture makes "0.5" parse the same under any system locale; a bad number
		// throws FormatException, which the catch below prints.
		float Num(int i) => float.Parse(words[i], System.Globalization.CultureInfo.InvariantCulture);
		// A name the host cannot find throws ArgumentException, which the catch below prints.
		GameObject Obj(int i) => Host.Find(words[i]) ?? throw new ArgumentException("no active object " + words[i]);
		try
		{
			switch (words[0])
			{
				case "wait":
					// Runs seconds times 60 frames, rounded: "wait 1.5" runs 90 frames, and "wait
					// 0" or a negative time runs none.
					for (int i = Mathf.RoundToInt(Num(1) * 60); i > 0; i--) Host.Frame();
					break;
				case "down":
				case "move":
					Host.Touch(int.Parse(words[1]), new Vector2(Num(2), Num(3)), words[0] == "down" ? TouchPhase.Began : TouchPhase.Moved);
					Host.Frame();
					break;
				case "up":
					// The ending touch keeps the finger's last position; a finger that is not down
					// makes First throw InvalidOperationException, which is printed.
					var touch = Input.touches.First(t => t.fingerId == int.Parse(words[1]));
					Host.Touch(touch.fingerId, touch.position, TouchPhase.Ended);
					Host.Frame();
					break;
				case "key":
					// An unknown key name makes Enum.Parse throw ArgumentException.
					Host.KeyDown(Enum.Parse<KeyCode>(words[1]));
					Host.Frame();
					break;
				case "press":
					// The frame runs even when no button was clicked.
					if (!EventSystem.Click(words[1])) output.WriteLine("no active button " + words[1]);
					Host.Frame();
					break;
				case "hit":
					// hit, part, enter and turn change state without running a frame; a later wait
					// or input command runs it.
					Host.Collide(Obj(1), Obj(2), Num(3));
					break;
				case "part":
					Host.Collide(Obj(1), Obj(2), 0, false);
					break;
				case "enter":
					Host.Enter(Obj(1), Obj(2));
					break;
				case "turn":
					Obj(1).transform.rotation = Quaternion.Euler(Num(2), Num(3), Num(4));
					break;
				case "look":
					var t = Obj(1).transform;
					var children = Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).name).ToList();
					output.WriteLine($"{words[1]}: position {t.position} forward {t.forward} up {t.up}" + (children.Count > 0 ? " children " + string.Join(", ", children) : ""));
					break;
				case "show":
					foreach (var go in Host.Live())
					{
						// UI Text is read before TextMesh, and objects with neither or with empty
						// text are skipped; line breaks become spaces, so each object prints on
						// one line.
						var text = go.GetComponent<UnityEngine.UI.Text>()?.text ?? go.GetComponent<TextMesh>()?.text;
						if (!string.IsNullOrEmpty(text)) output.WriteLine(go.name + ": " + text.Replace("\n", " ").Replace("\t", ""));
					}
					break;
				default:
					output.WriteLine("unknown command " + words[0]);
					break;
			}
		}
		catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException || e is InvalidOperationException)
		{
			// Only parse, lookup and missing-argument errors are printed; any other exception
			// leaves Run and ends Main.
			output.WriteLine(e.Message);
		}
	}
}
