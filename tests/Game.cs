using System.IO;
using System.Linq;
using System.Reflection;
using Soomla.Store;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// drives the example's scenes: a fresh world with its own preferences file
static class Game
{
	/// <summary>
	/// Every test reuses this one file, which is why test parallelization is switched off for the
	/// whole assembly.
	/// </summary>
	public static string prefsPath = Path.Combine(Path.GetTempPath(), "kiticat-tests.prefs");

	// a new launch of the game: the statics a run leaves behind start again too
	public static void Reset(bool android = false)
	{
		// These statics outlive a scene load, so without the reset a test would start partway
		// through the count an earlier test left behind.
		typeof(GameScore).GetField("adShowCounter", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 0);
		typeof(GameScore).GetField("isAdMobNextAppLovin", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
		// Deleted first so nothing saved by an earlier test carries over into the new host.
		File.Delete(prefsPath);
		Host.Reset(prefsPath);
		// Nulls every non-public static field of StoreEvents, dropping whatever an earlier test
		// stored there.
		foreach (FieldInfo f in typeof(StoreEvents).GetFields(BindingFlags.Static | BindingFlags.NonPublic)) f.SetValue(null, null);
		Scenes.Register();
		if (android) Host.platform = RuntimePlatform.Android;
	}

	// as the game starts: the intro, then the scene asked for, as the editor can open it
	public static void Load(int scene)
	{
		Application.LoadLevel(0);
		Host.Frames(2);
		if (scene == 0) return;
		Application.LoadLevel(scene);
		Host.Frames(2);
	}

	public static void Open(int scene, bool android = false)
	{
		Reset(android);
		Load(scene);
	}

	public static void Tap(string path, int frames = 20)
	{
		// A missing or inactive object fails the test here rather than the tap silently doing
		// nothing.
		Assert.True(Host.Tap(path), "no active object " + path);
		Host.Frames(frames);
	}

	public static void Key(KeyCode key, int frames = 1)
	{
		Host.Key(key);
		Host.Frames(frames);
	}

	public static GameObject Find(string path) { return GameObject.Find(path); }
	public static bool Shown(string path) { return Find(path) != null; }
	/// <summary>
	/// Throws when the path is not shown or has no TextMesh, since Find then returns null.
	/// </summary>
	public static string Text(string path) { return Find(path).GetComponent<TextMesh>().text; }
	public static string Line(string start) { return Host.Show().FirstOrDefault(l => l.TrimStart().StartsWith(start)); }
	public static bool Logged(string text) { return Host.log.Any(l => l.Contains(text)); }
}
