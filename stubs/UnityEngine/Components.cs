// Stand-in for Unity 4's components that the scripts use: renderers, text, camera, colliders, rigidbody,
// animator, particles and sound. Nothing is drawn or heard: the "screen" is Host.Show's text.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class AudioClip : Object { }

	public class Material
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureScale = new Vector2(1, 1);
		public Vector2 mainTextureOffset;
		internal Material Clone() { return (Material)MemberwiseClone(); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material _material;
		public Material material { get { return _material ?? (_material = new Material()); } set { _material = value; } }

		internal override void Cloned(Dictionary<Object, Object> map)
		{
			if (_material != null) _material = _material.Clone();
		}
	}

	public class MeshRenderer : Renderer { }
	public class TrailRenderer : Renderer { }

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Animator : Behaviour { }

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public void Play() { isPlaying = true; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		/// <summary>
		/// A writable field here, set only by Play and Stop; in Unity isPlaying is read-only and
		/// turns false when the clip ends.
		/// </summary>
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		/// <summary>
		/// Only adds the clip's name to Host.sounds and ignores the position and volume, whereas
		/// Unity spawns a temporary object with an AudioSource at that point.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { Host.sounds.Add(clip.name); }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	// orthographic, looking along +z
	public class Camera : Behaviour
	{
		public float orthographicSize = 2.4f;

		float aspect { get { return (float)Screen.width / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect,
				c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(((p.x - c.x) / (2 * orthographicSize * aspect) + 0.5f) * Screen.width,
				((p.y - c.y) / (2 * orthographicSize) + 0.5f) * Screen.height, p.z - c.z);
		}

		/// <summary>
		/// The ray always runs along +z and the camera's rotation is ignored, unlike Unity, whose
		/// ray follows the camera's transform.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward); }
	}

	public abstract class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;

		internal bool solid { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
		internal abstract Vector3 ClosestPoint(Vector3 p);
		internal abstract bool Raycast(Ray ray, float maxDistance, out RaycastHit hit);
		internal bool Overlaps(Vector3 c, float r) { return (ClosestPoint(c) - c).sqrMagnitude < r * r; }
	}

	// axis-aligned: the rotation is ignored
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		void Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 s = transform.lossyScale, c = transform.position + Vector3.Scale(s, center);
			Vector3 h = Vector3.Scale(new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)), size) / 2;
			min = c - h;
			max = c + h;
		}

		internal override Vector3 ClosestPoint(Vector3 p)
		{
			Vector3 min, max;
			Bounds(out min, out max);
			return new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
		}

		internal override bool Raycast(Ray ray, float maxDistance, out RaycastHit hit)
		{
			hit = new RaycastHit();
			Vector3 min, max;
			Bounds(out min, out max);
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			float tIn = 0, tOut = maxDistance;
			int axis = -1;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-8f)
				{
					if (o[i] < lo[i] || o[i] > hi[i]) return false;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
				if (t1 > tIn) { tIn = t1; axis = i; }
				tOut = Math.Min(tOut, t2);
				if (tIn > tOut) return false;
			}
			if (axis < 0) return false; // starts inside
			Vector3 n = Vector3.zero;
			if (axis == 0) n.x = -Math.Sign(d[0]);
			if (axis == 1) n.y = -Math.Sign(d[1]);
			if (axis == 2) n.z = -Math.Sign(d[2]);
			hit = new RaycastHit { collider = this, distance = tIn, point = ray.GetPoint(tIn), normal = n };
			return true;
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		internal Vector3 worldCenter { get { return transform.TransformPoint(center); } }
		/// <summary>
		/// Only the x scale counts here, whereas Unity scales a sphere collider's radius by the
		/// largest of the three axes.
		/// </summary>
		internal float worldRadius { get { return radius * Math.Abs(transform.lossyScale.x); } }

		internal override Vector3 ClosestPoint(Vector3 p)
		{
			Vector3 d = p - worldCenter;
			return d.magnitude <= worldRadius ? p : worldCenter + d.normalized * worldRadius;
		}

		internal override bool Raycast(Ray ray, float maxDistance, out RaycastHit hit)
		{
			hit = new RaycastHit();
			Vector3 oc = ray.origin - worldCenter;
			float b = Vector3.Dot(oc, ray.direction), c = oc.sqrMagnitude - worldRadius * worldRadius;
			if (c <= 0) return false; // starts inside
			float disc = b * b - c;
			if (disc < 0) return false;
			float t = -b - (float)Math.Sqrt(disc);
			if (t < 0 || t > maxDistance) return false;
			Vector3 p = ray.GetPoint(t);
			hit = new RaycastHit { collider = this, distance = t, point = p, normal = (p - worldCenter).normalized };
			return true;
		}
	}

	public enum ForceMode { Force, Impulse }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float drag;
		public bool useGravity = true;
		public float sleepVelocity = 0.14f;
		internal Vector3 force;

		public void AddForce(Vector3 f) { AddForce(f, ForceMode.Force); }
		public void AddForce(Vector3 f, ForceMode mode)
		{
			// The impulse is added to velocity unchanged, as if the mass were 1, whereas Unity
			// divides it by the body's mass.
			if (mode == ForceMode.Impulse) velocity += f;
			else force += f;
		}
		public void Sleep()
		{
			velocity = Vector3.zero;
			angularVelocity = Vector3.zero;
		}
	}
}
