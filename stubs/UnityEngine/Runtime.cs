// Stand-in for Unity 4's runtime services: Application, Time, Screen, Input, GUI, Resources, PlayerPrefs, Debug,
// and the Java bridge of a device (AndroidJavaClass), which only logs its calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum RuntimePlatform { LinuxPlayer, WindowsPlayer, OSXPlayer, Android, IPhonePlayer, WP8Player }

	public enum KeyCode { None, Escape, Space, LeftShift, RightShift, UpArrow, DownArrow, LeftArrow, RightArrow, Return }

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public class HideInInspector : Attribute { }

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}

	public static class Application
	{
		internal static RuntimePlatform _platform = RuntimePlatform.LinuxPlayer;
		internal static int loaded = -1;
		public static RuntimePlatform platform { get { return _platform; } }
		public static int loadedLevel { get { return loaded; } }
		public static string loadedLevelName { get { return Host.scenes.ContainsKey(loaded) ? Host.scenes[loaded].Key : ""; } }
		public static void LoadLevel(int index) { Host.pendingLevel = index; }
		public static void Quit() { Debug.Log("Application.Quit"); Host.quit = true; }
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		public static float time;
		/// <summary>
		/// Outside the fixed step this is always timeScale / 60, for example 1/60 at a scale of 1,
		/// whereas Unity measures the real frame time.
		/// </summary>
		public static float deltaTime { get { return Host.inFixed ? fixedDeltaTime : timeScale / 60f; } }
	}

	public static class Screen
	{
		internal static int _width = 1280, _height = 720;
		public static int width { get { return _width; } }
		public static int height { get { return _height; } }
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public struct Touch
	{
		public Vector2 position;
		public int fingerId;
	}

	public static class Input
	{
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static List<Touch> touchList = new List<Touch>();
		public static bool multiTouchEnabled;
		public static Vector3 acceleration = new Vector3(0, 0, -1);
		public static Vector3 mousePosition;

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static Touch[] touches { get { return touchList.ToArray(); } }
		public static int touchCount { get { return touchList.Count; } }

		public static float GetAxis(string axisName)
		{
			float v;
			if (axes.TryGetValue(axisName, out v)) return v;
			if (axisName == "Horizontal") return (GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) ? 1 : 0);
			if (axisName == "Vertical") return (GetKey(KeyCode.UpArrow) ? 1 : 0) - (GetKey(KeyCode.DownArrow) ? 1 : 0);
			// An axis that is neither set nor Horizontal or Vertical reads as 0 here, whereas
			// Unity throws for an axis missing from its input settings.
			return 0;
		}
	}

	// what the scripts draw with GUI is written down for the frame (Host.Show prints it)
	public static class GUI
	{
		public static Color color = Color.white;

		public static void Label(Rect position, string text) { Host.gui.Add("Label " + position + " \"" + text + "\""); }
		public static void DrawTexture(Rect position, Texture image) { Host.gui.Add("DrawTexture " + position + " " + (image == null ? "null" : image.name) + " " + color); }

		public static bool Button(Rect position, string text)
		{
			Host.gui.Add("Button " + position + " \"" + text + "\"");
			return Host.mouseReleased && position.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
		}
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			GameObject prefab;
			return Host.prefabs.TryGetValue(path, out prefab) ? prefab : null;
		}

		// missing art loads as a blank placeholder named by its path
		public static T Load<T>(string path) where T : Object
		{
			// Unity returns null for a path it cannot find, while this stub returns the
			// placeholder.
			Object o = Load(path);
			if (o == null && (typeof(T) == typeof(Texture) || typeof(T) == typeof(Texture2D) || typeof(T) == typeof(AudioClip)))
				o = (Object)Activator.CreateInstance(typeof(T));
			if (o != null && !(o is GameObject)) o.name = path;
			return o as T;
		}
	}

	public static class PlayerPrefs
	{
		internal static string path;
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, int>();
					if (path != null && File.Exists(path))
						foreach (string[] kv in File.ReadAllLines(path).Select(l => l.Split('=')).Where(kv => kv.Length == 2))
							values[kv[0]] = int.Parse(kv[1]);
				}
				return values;
			}
		}

		internal static void Reload() { values = null; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { int v; return Values.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void DeleteAll() { Values.Clear(); }
		public static void Save()
		{
			if (path != null) File.WriteAllLines(path, Values.Select(kv => kv.Key + "=" + kv.Value));
		}
	}

	public static class Debug
	{
		/// <summary>
		/// A null message throws a NullReferenceException here, because ToString is called on it,
		/// whereas Unity logs "Null".
		/// </summary>
		public static void Log(object message) { Host.Print(message.ToString()); }
		public static void LogError(object message) { Host.errors.Add(message.ToString()); Host.Print("Error: " + message); }
		public static void LogException(Exception exception) { LogError(exception.ToString()); }
	}

	public class AndroidJavaClass
	{
		readonly string className;
		public AndroidJavaClass(string className) { this.className = className; }
		public void CallStatic(string methodName, params object[] args)
		{
			Debug.Log("AndroidJavaClass " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
		}
	}
}
