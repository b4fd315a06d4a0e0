// Stand-in for Unity 4's physics: layers, raycasts and overlap queries against the colliders of active objects,
// and a plain rigidbody step (gravity, forces, drag, push-out of solid boxes, trigger enters). Triggers are not queried.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class LayerMask
	{
		static readonly List<string> names = new List<string> { "Default" };

		/// <summary>
		/// A layer name that is not yet known is added to the list and its new index is returned,
		/// unlike Unity, which returns -1 for a layer that is not defined.
		/// </summary>
		public static int NameToLayer(string layerName)
		{
			if (!names.Contains(layerName)) names.Add(layerName);
			return names.IndexOf(layerName);
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static readonly HashSet<int> ignored = new HashSet<int>();
		static HashSet<Collider> touching = new HashSet<Collider>();

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
		{
			foreach (int key in new[] { layer1 * 32 + layer2, layer2 * 32 + layer1 })
				if (ignore) ignored.Add(key);
				else ignored.Remove(key);
		}

		static IEnumerable<Collider> Colliders(int layerMask, bool triggers = false)
		{
			return Host.objects.Where(o => (layerMask & (1 << o.layer)) != 0 && o.activeInHierarchy)
				.SelectMany(o => o.GetComponents<Collider>()).Where(c => c.solid && c.isTrigger == triggers);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool any = false;
			foreach (Collider c in Colliders(layerMask))
			{
				RaycastHit h;
				if (c.Raycast(ray, distance, out h) && (!any || h.distance < hitInfo.distance))
				{
					hitInfo = h;
					any = true;
				}
			}
			return any;
		}

		public static bool Raycast(Ray ray, float distance, int layerMask)
		{
			RaycastHit hit;
			return Raycast(ray, out hit, distance, layerMask);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask)
		{
			return Raycast(new Ray(origin, direction), distance, layerMask);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, distance, layerMask);
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			return Colliders(layerMask).Where(c => c.Overlaps(position, radius)).ToArray();
		}

		public static bool CheckSphere(Vector3 position, float radius, int layerMask)
		{
			return OverlapSphere(position, radius, layerMask).Length > 0;
		}

		/// <summary>
		/// Only a rigidbody whose collider is a SphereCollider moves, and it is pushed out of
		/// non-sphere colliders only. Just OnTriggerEnter is sent, whereas Unity also sends
		/// OnTriggerStay and OnTriggerExit.
		/// </summary>
		internal static void Step(float dt)
		{
			HashSet<Collider> now = new HashSet<Collider>();
			foreach (GameObject go in Host.objects.Where(o => o.activeInHierarchy).ToList())
			{
				Rigidbody body = go.rigidbody;
				SphereCollider sphere = go.collider as SphereCollider;
				if (body == null || sphere == null || !sphere.solid) continue;
				if (body.useGravity) body.velocity += gravity * dt;
				body.velocity += body.force * dt;
				body.force = Vector3.zero;
				body.velocity *= Mathf.Max(0, 1 - body.drag * dt);
				Transform tr = go.transform;
				tr.position += body.velocity * dt;
				float r = sphere.worldRadius;
				foreach (Collider c in Colliders(~0).Where(c => !(c is SphereCollider) && !ignored.Contains(go.layer * 32 + c.gameObject.layer)))
				{
					Vector3 center = sphere.worldCenter, d = center - c.ClosestPoint(center);
					if (d.sqrMagnitude >= r * r) continue;
					Vector3 n = d.magnitude > 1e-5f ? d.normalized : Vector3.up;
					tr.position += n * (r - d.magnitude);
					float into = Vector3.Dot(body.velocity, n);
					if (into < 0) body.velocity -= n * into;
				}
				foreach (Collider trigger in Colliders(~0, true).Where(c => c.Overlaps(sphere.worldCenter, r)))
				{
					now.Add(trigger);
					if (touching.Contains(trigger)) continue;
					trigger.gameObject.SendMessage("OnTriggerEnter", sphere, SendMessageOptions.DontRequireReceiver);
					go.SendMessage("OnTriggerEnter", trigger, SendMessageOptions.DontRequireReceiver);
				}
			}
			touching = now;
		}
	}
}
