// The host's side of the engine stand-in, apart from the Unity names: it registers scenes and prefabs, runs the frames
// (Start, FixedUpdate at 0.02 s steps with a physics step, Update, OnGUI, then destroys and level loads at the frame's end),
// feeds the device's input (keys, axes, taps, touches, tilt) and prints the text "screen".
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
		internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		internal static int detached, building, pendingLevel = -1;
		internal static bool inFixed, mouseReleased;
		static List<Object> pending = new List<Object>();
		static List<KeyValuePair<Object, float>> timed = new List<KeyValuePair<Object, float>>();
		static float fixedTime;
		static GameObject pressed;
		static bool pressPending, releasePending;

		public static bool quit;
		public static List<string> log = new List<string>(), errors = new List<string>(), sounds = new List<string>(), gui = new List<string>();

		public static RuntimePlatform platform { get { return Application._platform; } set { Application._platform = value; } }

		public static void SetScreen(int width, int height)
		{
			Screen._width = width;
			Screen._height = height;
		}

		public static void Scene(int index, string name, Action build) { scenes[index] = new KeyValuePair<string, Action>(name, build); }

		public static void Prefab(string path, Func<GameObject> build)
		{
			detached++;
			prefabs[path] = build();
			detached--;
		}

		// a new world: every object destroyed, the input released, the preferences read from prefsPath
		public static void Reset(string prefsPath)
		{
			foreach (GameObject o in objects.Where(o => o.transform.parent == null).ToList()) DestroyNow(o);
			objects.Clear();
			behaviours.Clear();
			pending.Clear();
			timed.Clear();
			PlayerPrefs.path = prefsPath;
			PlayerPrefs.Reload();
			Time.timeScale = 1;
			Time.time = fixedTime = 0;
			Input.held.Clear();
			Input.down.Clear();
			Input.axes.Clear();
			Input.touchList.Clear();
			Input.acceleration = new Vector3(0, 0, -1);
			Input.mousePosition = Vector3.zero;
			pressed = null;
			pressPending = releasePending = mouseReleased = quit = false;
			pendingLevel = Application.loaded = -1;
			Application._platform = RuntimePlatform.LinuxPlayer;
			SetScreen(1280, 720);
			AudioListener.volume = 1;
			Random.rng = new System.Random(1);
			foreach (List<string> l in new[] { log, errors, sounds, gui }) l.Clear();
		}

		public static void Frames(int n)
		{
			for (int i = 0; i < n && !quit; i++) Frame();
		}

		// those that are running when the pass begins; one enabled during it waits for the next frame
		static void Run(string method)
		{
			foreach (MonoBehaviour m in behaviours.Where(m => m.started && m.live).ToList())
				if (m.live) m.Call(method, null, false);
		}

		static void Frame()
		{
			foreach (MonoBehaviour m in behaviours.ToList())
				if (!m.started && m.live)
				{
					m.started = true;
					m.Call("Start", null, false);
				}
			fixedTime += Time.timeScale / 60f;
			while (Time.timeScale > 0 && fixedTime >= Time.fixedDeltaTime - 1e-5f)
			{
				fixedTime -= Time.fixedDeltaTime;
				inFixed = true;
				Run("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
				inFixed = false;
			}
			if (pressPending && pressed != null) pressed.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
			pressPending = false;
			if (releasePending)
			{
				mouseReleased = true;
				if (pressed != null)
				{
					pressed.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
					pressed.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
				}
				pressed = null;
				releasePending = false;
			}
			Run("Update");
			gui.Clear();
			Run("OnGUI");
			for (int i = timed.Count - 1; i >= 0; i--)
			{
				float left = timed[i].Value - Time.deltaTime;
				if (left <= 0) pending.Add(timed[i].Key);
				timed[i] = new KeyValuePair<Object, float>(timed[i].Key, left);
			}
			timed.RemoveAll(t => t.Value <= 0);
			DestroyPending();
			if (pendingLevel >= 0) LoadNow();
			DestroyPending();
			Time.time += Time.deltaTime;
			Input.down.Clear();
			mouseReleased = false;
		}

		static void LoadNow()
		{
			int index = pendingLevel;
			pendingLevel = -1;
			if (!scenes.ContainsKey(index))
			{
				Debug.LogError("Level '" + index + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject o in objects.Where(o => o.transform.parent == null && !o.kept).ToList()) DestroyNow(o);
			Application.loaded = index;
			int before = objects.Count;
			building++;
			scenes[index].Value();
			building--;
			foreach (GameObject o in objects.Skip(before).Where(o => o.transform.parent == null && o.activeInHierarchy).ToList())
				o.Changed(true);
		}

		internal static void Destroy(Object obj, float t)
		{
			if (ReferenceEquals(obj, null)) return;
			if (t > 0) timed.Add(new KeyValuePair<Object, float>(obj, t));
			else pending.Add(obj);
		}

		static void DestroyPending()
		{
			while (pending.Count > 0)
			{
				List<Object> now = pending.ToList();
				pending.Clear();
				foreach (Object o in now)
				{
					if (o is GameObject) DestroyNow((GameObject)o);
					else if (o is MonoBehaviour && !o.destroyed) End((MonoBehaviour)o);
					else o.destroyed = true;
				}
			}
			behaviours.RemoveAll(b => b.destroyed);
		}

		static void End(MonoBehaviour m)
		{
			m.Disable();
			if (m.awoken) m.Call("OnDestroy", null, false);
			m.destroyed = true;
		}

		static void DestroyNow(GameObject go)
		{
			if (go.destroyed) return;
			foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
			foreach (MonoBehaviour m in go.GetComponents<MonoBehaviour>()) End(m);
			foreach (Component c in go.components) c.destroyed = true;
			go.destroyed = true;
			objects.Remove(go);
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
		}

		internal static GameObject Clone(GameObject original, Action<Transform> place)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(original, null, map);
			foreach (Component c in map.Values.OfType<Component>())
			{
				// Only fields that hold an Object directly are pointed at the copies; references
				// inside lists or arrays still lead into the original tree, whereas Unity remaps
				// those as well.
				for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						Object v = f.GetValue(c) as Object;
						if (!ReferenceEquals(v, null) && map.ContainsKey(v)) f.SetValue(c, map[v]);
					}
				c.Cloned(map);
			}
			copy.name = original.name + "(Clone)";
			if (place != null) place(copy.transform);
			if (copy.activeInHierarchy) copy.Changed(true);
			return copy;
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(src.name) { layer = src.layer, active = src.active };
			Transform t = g.transform, s = src.transform;
			t.localPosition = s.localPosition;
			t.localRotation = s.localRotation;
			t.localScale = s.localScale;
			if (parent != null) t.Attach(parent);
			map[src] = g;
			map[s] = t;
			foreach (Component c in src.components.Where(c => !(c is Transform) && !c.destroyed))
			{
				// MemberwiseClone copies every field, private and non-serialized ones too, and
				// leaves lists and arrays shared with the original; Unity's Instantiate copies
				// only serialized fields and gives the copy its own collections.
				Component k = (Component)c.Copy();
				k.go = g;
				MonoBehaviour m = k as MonoBehaviour;
				if (m != null)
				{
					m.awoken = m.onEnabled = m.started = false;
					behaviours.Add(m);
				}
				g.components.Add(k);
				map[c] = k;
			}
			foreach (Transform child in s.children) CopyTree(child.gameObject, t, map);
			return g;
		}

		// the device's input
		public static void Down(KeyCode key)
		{
			Input.held.Add(key);
			Input.down.Add(key);
		}

		public static void Up(KeyCode key) { Input.held.Remove(key); }

		public static void Key(KeyCode key)
		{
			Down(key);
			Frames(1);
			Up(key);
		}

		public static void Axis(string name, float value) { Input.axes[name] = value; }
		public static void Touch(float x, float y) { Input.touchList = new List<Touch> { new Touch { position = new Vector2(x, y) } }; }
		public static void Untouch() { Input.touchList.Clear(); }
		public static void Tilt(Vector3 acceleration) { Input.acceleration = acceleration; }

		// the mouse goes to the object's screen point (seen by the scene's "Camera") and is held down on it
		public static bool Press(string path)
		{
			GameObject go = GameObject.Find(path);
			GameObject cam = GameObject.Find("Camera");
			if (go == null || cam == null) return false;
			Input.mousePosition = cam.camera.WorldToScreenPoint(go.transform.position);
			pressed = go;
			pressPending = true;
			Frames(1);
			return true;
		}

		public static void Release()
		{
			releasePending = true;
			Frames(1);
		}

		public static bool Tap(string path)
		{
			if (!Press(path)) return false;
			Release();
			return true;
		}

		internal static void Print(string line)
		{
			Console.WriteLine(line);
			log.Add(line);
		}

		// the "screen": the loaded level, each active object with its text or texture, and the last frame's GUI calls
		public static List<string> Show()
		{
			List<string> lines = new List<string> { "level " + Application.loadedLevel + " " + Application.loadedLevelName };
			foreach (GameObject root in objects.Where(o => o.transform.parent == null).ToList()) Walk(root, "", lines);
			lines.AddRange(gui.Select(g => "GUI " + g));
			return lines;
		}

		static void Walk(GameObject go, string indent, List<string> lines)
		{
			if (!go.activeInHierarchy) return;
			string line = indent + go.name;
			TextMesh text = go.GetComponent<TextMesh>();
			Renderer r = go.renderer;
			if (text != null) line += " \"" + text.text.Replace("\n", "\\n") + "\"";
			if (r != null && r.material.mainTexture != null) line += " [" + r.material.mainTexture.name + "]";
			if (r != null && !r.enabled) line += " (hidden)";
			if (go.rigidbody != null) line += " at " + go.transform.position;
			lines.Add(line);
			foreach (Transform child in go.transform.children.ToList()) Walk(child.gameObject, indent + "  ", lines);
		}
	}
}
