// The start: registers the scenes, loads scene 0 and plays the device's part from the commands on stdin.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Short names for keys whose KeyCode member names differ; the lookup ignores case, so "ESC"
	/// also gives Escape.
	/// </summary>
	static readonly Dictionary<string, KeyCode> keys = new Dictionary<string, KeyCode>(StringComparer.OrdinalIgnoreCase) {
		{ "esc", KeyCode.Escape }, { "shift", KeyCode.LeftShift }, { "up", KeyCode.UpArrow }, { "down", KeyCode.DownArrow },
		{ "left", KeyCode.LeftArrow }, { "right", KeyCode.RightArrow } };

	static KeyCode Key(string name)
	{
		KeyCode k;
		// Other names go to Enum.Parse, ignoring case, so "space" gives KeyCode.Space; an unknown
		// name throws ArgumentException, which the command loop reports as a bad command.
		return keys.TryGetValue(name, out k) ? k : (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
	}

	/// <summary>
	/// The invariant culture keeps "0.5" meaning one half whatever the machine's locale.
	/// </summary>
	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	public static void Main(string[] args)
	{
		string prefs = "kiticat-prefs.txt";
		// Stopping one short of the end means "--prefs" needs a value after it; if the flag
		// appears more than once, the last one wins.
		for (int i = 0; i < args.Length - 1; i++)
			if (args[i] == "--prefs") prefs = args[i + 1];
		Host.Reset(prefs);
		if (Array.IndexOf(args, "--android") >= 0) Host.platform = RuntimePlatform.Android;
		Scenes.Register();
		Application.LoadLevel(0);
		Host.Frames(1);
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null)
		{
			// Runs of spaces collapse, so "tap   Play" gives the words tap and Play.
			string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) continue;
			try
			{
				switch (w[0])
				{
				// A missing argument indexes past w and is caught below, just like a bad number.
				case "frames": Host.Frames(int.Parse(w[1])); break;
				case "tap": if (!Host.Tap(w[1])) Console.WriteLine("no active object " + w[1]); break;
				case "press": if (!Host.Press(w[1])) Console.WriteLine("no active object " + w[1]); break;
				case "release": Host.Release(); break;
				case "key": Host.Key(Key(w[1])); break;
				case "down": Host.Down(Key(w[1])); break;
				case "up": Host.Up(Key(w[1])); break;
				case "axis": Host.Axis(w[1], F(w[2])); break;
				case "touch": Host.Touch(F(w[1]), F(w[2])); break;
				case "untouch": Host.Untouch(); break;
				case "tilt": Host.Tilt(new Vector3(F(w[1]), F(w[2]), F(w[3]))); break;
				case "load": Application.LoadLevel(int.Parse(w[1])); Host.Frames(1); break;
				case "show": foreach (string s in Host.Show()) Console.WriteLine(s); break;
				case "quit": return;
				default: Console.WriteLine("unknown command: " + w[0]); break;
				}
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException || e is OverflowException)
			{
				// Only these four kinds of failure are reported; any other exception leaves Main.
				Console.WriteLine("bad command: " + line);
			}
		}
	}
}
