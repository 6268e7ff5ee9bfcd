// The example host: launches the game the way the phone would, then reads one command a line from
// standard input (see README) and runs frames as they ask.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Arguments are read in flag and value pairs, so a lone trailing argument is skipped; any
	/// other flag prints the usage and ends with exit code 2. The default 480x320 screen makes
	/// Host.Reset report an "iPhone" device, and any other width reports an "iPad".
	/// </summary>
	public static int Main(string[] args)
	{
		int width = 480, height = 320;
		string prefs = "PlayerPrefs.txt";
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--screen")
			{
				// "1024x768" splits into "1024" and "768", giving width 1024 and height 768.
				string[] size = args[i + 1].Split('x');
				width = int.Parse(size[0]);
				height = int.Parse(size[1]);
			}
			else if (args[i] == "--prefs") prefs = args[i + 1];
			else { Console.Error.WriteLine("usage: example [--screen WxH] [--prefs FILE]"); return 2; }
		}
		Scenes.Start(width, height, prefs, "Player.log");
		string line;
		// Commands are read until standard input ends, and each one runs before the next line is
		// read; only a non-null answer is printed, so most commands print nothing.
		while ((line = Console.ReadLine()) != null)
		{
			string answer = Run(line.Trim());
			if (answer != null) Console.WriteLine(answer);
		}
		return 0;
	}

	/// <summary>
	/// The invariant culture makes "0.5" parse the same on every machine locale.
	/// </summary>
	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	/// <summary>Carries out one command; returns what it prints, if anything.</summary>
	public static string Run(string line)
	{
		// Spaces and tabs both separate words, and empty entries are dropped, so "tap   10  20"
		// still gives three words; a blank line prints nothing.
		string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return null;
		try
		{
			switch (words[0])
			{
				// "frames" with no count runs a single frame.
				case "frames": Host.Frames(words.Length > 1 ? int.Parse(words[1]) : 1); return null;
				case "tap": Host.Tap(Number(words[1]), Number(words[2])); return null;
				case "hold": Host.Hold(Number(words[1]), Number(words[2])); return null;
				case "release": Host.Release(); return null;
				case "key": Host.Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1])); return null;
				case "tilt": Host.Tilt(Number(words[1])); return null;
				case "axis": Host.Axis(Number(words[1])); return null;
				// All five contact words pass through unchanged as the kind; Host.Contact returns
				// an error text, or null when the contact was delivered.
				case "enter": case "stay": case "exit": case "collide": case "uncollide":
					return Host.Contact(words[0], words[1], words[2]);
				case "show": return Show();
				case "prefs": return string.Join(Environment.NewLine, PlayerPrefs.Lines());
				default: return "unknown command: " + words[0];
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
		{
			// A missing word, an unreadable number or a key name that Enum.Parse rejects ends up
			// here, so a bad line is answered and the loop goes on.
			return "cannot read: " + line;
		}
	}

	static string Show()
	{
		var text = new System.Text.StringBuilder();
		// The first line shows the scene and Time.time to two decimals, then each GUI element of
		// the last frame follows on its own indented line.
		text.Append("scene ").Append(Application.loadedLevelName).Append(", time ").Append(Time.time.ToString("0.00", CultureInfo.InvariantCulture));
		foreach (GUIElement element in GUI.lastFrame) text.AppendLine().Append("  ").Append(element);
		return text.ToString();
	}
}
