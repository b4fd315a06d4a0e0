// Stand-in for Unity 4's object model: Object, GameObject, Component, Behaviour, MonoBehaviour and Transform,
// with the messages, activation and destroy rules that the scripts rely on. Host drives it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		string _name = "";
		internal bool destroyed;

		public virtual string name { get { return _name; } set { _name = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		/// <summary>
		/// Reference equality only: a destroyed object's Equals(null) is false here, while Unity's
		/// Equals treats it as null, as == does.
		/// </summary>
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		internal Object Copy() { return (Object)MemberwiseClone(); }

		/// <summary>
		/// The original is cast to GameObject, so passing a component throws InvalidCastException
		/// here; Unity clones that component's GameObject and returns the copied component.
		/// </summary>
		public static Object Instantiate(Object original) { return Host.Clone((GameObject)original, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Host.Clone((GameObject)original, t => { t.position = position; t.rotation = rotation; });
		}
		public static void Destroy(Object obj) { Destroy(obj, 0); }
		public static void Destroy(Object obj, float t) { Host.Destroy(obj, t); }
		public static void DestroyObject(Object obj) { Destroy(obj, 0); }
		public static void DestroyObject(Object obj, float t) { Destroy(obj, t); }
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			go.transform.root.gameObject.kept = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true, kept, prefab;
		public int layer;
		readonly Transform _transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			prefab = Host.detached > 0;
			_transform = new Transform();
			_transform.go = this;
			components.Add(_transform);
			if (!prefab) Host.objects.Add(this);
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public Camera camera { get { return GetComponent<Camera>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.go = this;
			components.Add(c);
			MonoBehaviour m = c as MonoBehaviour;
			if (m != null && !prefab)
			{
				Host.behaviours.Add(m);
				// During a scene build (Host.building above zero) Awake and OnEnable wait until
				// the build ends, whereas Unity calls Awake at once from AddComponent on an active
				// object.
				if (Host.building == 0 && activeInHierarchy) m.Wake();
			}
			return c;
		}

		public T GetComponent<T>() where T : Component { return GetComponents<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() where T : Component { return components.OfType<T>().Where(c => !c.destroyed).ToArray(); }

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) Changed(!was);
		}

		// this object's activeInHierarchy turned to `on`: wake or disable it and its active children
		internal void Changed(bool on)
		{
			if (prefab) return;
			foreach (MonoBehaviour m in GetComponents<MonoBehaviour>())
			{
				if (on) m.Wake();
				else m.Disable();
			}
			foreach (Transform child in transform.children.ToArray())
				if (child.gameObject.active && child.gameObject.activeInHierarchy == on) child.gameObject.Changed(on);
		}

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
				foreach (GameObject root in Host.objects.Where(o => o.transform.parent == null && o.activeInHierarchy && o.name == parts[0]))
				{
					Transform t = root.transform.FindChild(parts[1]);
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			return Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			if (activeInHierarchy)
				foreach (MonoBehaviour m in GetComponents<MonoBehaviour>())
					received |= m.Call(methodName, value, true);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		public override string name { get { return go.name; } set { go.name = value; } }
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public Camera camera { get { return go.camera; } }
		public Renderer renderer { get { return go.renderer; } }
		public AudioSource audio { get { return go.audio; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public Collider collider { get { return go.collider; } }
		public ParticleSystem particleSystem { get { return go.particleSystem; } }

		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }

		// after Instantiate copied it: point references into the copied tree at the copies
		internal virtual void Cloned(Dictionary<Object, Object> map) { }
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		public virtual bool enabled { get { return _enabled; } set { _enabled = value; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, onEnabled, started;
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		public override bool enabled
		{
			get { return base.enabled; }
			set
			{
				base.enabled = value;
				if (value) Wake();
				else Disable();
			}
		}

		internal bool live { get { return !destroyed && awoken && enabled && gameObject.activeInHierarchy; } }

		internal void Wake()
		{
			if (go.prefab || destroyed || Host.building > 0) return;
			if (!awoken)
			{
				awoken = true;
				Call("Awake", null, false);
			}
			if (enabled && !onEnabled && gameObject.activeInHierarchy)
			{
				onEnabled = true;
				Call("OnEnable", null, false);
			}
		}

		internal void Disable()
		{
			if (!onEnabled) return;
			onEnabled = false;
			Call("OnDisable", null, false);
		}

		// calls the method of that name, private ones too; false when this script has none
		internal bool Call(string methodName, object value, bool message)
		{
			Type type = GetType();
			string key = type.FullName + "." + methodName;
			MethodInfo mi;
			if (!methods.TryGetValue(key, out mi))
			{
				for (Type t = type; mi == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					mi = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(x => x.Name == methodName && x.GetParameters().Length <= 1)
						.OrderByDescending(x => x.GetParameters().Length == (value == null ? 0 : 1)).FirstOrDefault();
				methods[key] = mi;
			}
			if (mi == null) return false;
			ParameterInfo[] ps = mi.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { value != null ? value : ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null };
			try
			{
				mi.Invoke(this, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			return true;
		}
	}

	public class Transform : Component
	{
		Transform _parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				bool was = gameObject.activeInHierarchy;
				if (_parent != null) _parent.children.Remove(this);
				_parent = value;
				if (value != null) value.children.Add(this);
				// World position and rotation are restored but localScale stays as it was, so the
				// world scale changes with the new parent, whereas Unity keeps the world scale
				// too.
				position = p;
				rotation = r;
				if (was != gameObject.activeInHierarchy) gameObject.Changed(!was);
			}
		}

		internal void Attach(Transform p)
		{
			_parent = p;
			p.children.Add(this);
		}

		public Transform root { get { return _parent == null ? this : _parent.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public Transform FindChild(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.gameObject.name == part && !c.destroyed);
				if (t == null) return null;
			}
			return t;
		}

		public Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }

		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
			set
			{
				if (_parent == null) { localPosition = value; return; }
				Vector3 s = _parent.lossyScale, v = Quaternion.Inverse(_parent.rotation) * (value - _parent.position);
				localPosition = new Vector3(s.x != 0 ? v.x / s.x : 0, s.y != 0 ? v.y / s.y : 0, s.z != 0 ? v.z / s.z : 0);
			}
		}

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

		public Vector3 up
		{
			get { return rotation * Vector3.up; }
			set { rotation = Quaternion.FromToRotation(Vector3.up, value); }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
		public void Translate(float x, float y, float z) { position += rotation * new Vector3(x, y, z); }
	}
}
