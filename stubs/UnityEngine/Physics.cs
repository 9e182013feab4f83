// Stand-in for Unity's engine (UnityEngine): colliders as boxes and spheres, rays, overlaps and the contact
// messages of the physics step. No gravity and no forces: bodies move only where the scripts put them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct Bounds
	{
		public Vector3 center, extents;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
		public Vector3 size { get { return extents * 2f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }
		public bool Contains(Vector3 p)
		{
			Vector3 lo = min, hi = max;
			return p.x >= lo.x && p.x <= hi.x && p.y >= lo.y && p.y <= hi.y && p.z >= lo.z && p.z <= hi.z;
		}
		public bool Intersects(Bounds b)
		{
			Vector3 a0 = min, a1 = max, b0 = b.min, b1 = b.max;
			return a0.x <= b1.x && a1.x >= b0.x && a0.y <= b1.y && a1.y >= b0.y && a0.z <= b1.z && a1.z >= b0.z;
		}
		public Vector3 ClosestPoint(Vector3 p)
		{
			Vector3 lo = min, hi = max;
			return new Vector3(Mathf.Clamp(p.x, lo.x, hi.x), Mathf.Clamp(p.y, lo.y, hi.y), Mathf.Clamp(p.z, lo.z, hi.z));
		}
	}

	public struct Ray
	{
		Vector3 dir;
		public Vector3 origin;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; dir = direction.normalized; }
		public Vector3 direction { get { return dir; } set { dir = value.normalized; } }
		public Vector3 GetPoint(float distance) { return origin + dir * distance; }
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider ? collider.transform : null; } }
		public Rigidbody rigidbody { get { return collider ? collider.attachedRigidbody : null; } }
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
	}

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezePosition = 14,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112, FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		public RigidbodyConstraints constraints;
	}

	public abstract class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t; t = t.parent)
					if (t.rigidbody) return t.rigidbody;
				return null;
			}
		}
		public abstract Bounds bounds { get; }
		internal Vector3 Scale(Vector3 v) { return Vector3.Scale(transform.TransformPoint(Vector3.one) - transform.TransformPoint(Vector3.zero), v); }
		internal abstract bool Raycast(Ray ray, out float distance);
		internal abstract float Distance(Vector3 p);
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		/// <summary>The world box around the turned box.</summary>
		public override Bounds bounds
		{
			get
			{
				Vector3 e = size * 0.5f, lo = Vector3.one * float.MaxValue, hi = Vector3.one * float.MinValue;
				for (int i = 0; i < 8; i++)
				{
					Vector3 p = transform.TransformPoint(center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z));
					lo = new Vector3(Mathf.Min(lo.x, p.x), Mathf.Min(lo.y, p.y), Mathf.Min(lo.z, p.z));
					hi = new Vector3(Mathf.Max(hi.x, p.x), Mathf.Max(hi.y, p.y), Mathf.Max(hi.z, p.z));
				}
				return new Bounds((lo + hi) * 0.5f, hi - lo);
			}
		}
		internal override bool Raycast(Ray ray, out float distance)
		{
			// The ray meets the axis-aligned bounds, not the turned box, so a rotated box is also
			// hit in its empty corners; a ray starting inside hits at distance 0, while Unity's
			// raycasts ignore colliders they start in.
			Bounds b = bounds;
			float near = 0f, far = float.MaxValue;
			distance = 0f;
			for (int i = 0; i < 3; i++)
			{
				float o = ray.origin[i], d = ray.direction[i], lo = b.min[i], hi = b.max[i];
				if (Math.Abs(d) < 1e-8f) { if (o < lo || o > hi) return false; continue; }
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
				if (near > far) return false;
			}
			distance = near;
			return true;
		}
		internal override float Distance(Vector3 p) { return Vector3.Distance(bounds.ClosestPoint(p), p); }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		Vector3 worldCenter { get { return transform.TransformPoint(center); } }
		float worldRadius { get { Vector3 s = Scale(Vector3.one); return radius * Mathf.Max(Math.Abs(s.x), Mathf.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
		public override Bounds bounds { get { return new Bounds(worldCenter, Vector3.one * worldRadius * 2f); } }
		internal override bool Raycast(Ray ray, out float distance)
		{
			Vector3 oc = ray.origin - worldCenter;
			float b = Vector3.Dot(oc, ray.direction), c = oc.sqrMagnitude - worldRadius * worldRadius;
			float disc = b * b - c;
			distance = 0f;
			if (disc < 0) return false;
			float root = (float)Math.Sqrt(disc);
			// A ray starting inside the sphere hits it at its exit point here, while Unity reports
			// no hit for a collider the ray starts in.
			distance = -b - root >= 0 ? -b - root : -b + root;
			return distance >= 0;
		}
		internal override float Distance(Vector3 p) { return Mathf.Max(0f, Vector3.Distance(worldCenter, p) - worldRadius); }
	}

	public static class Physics
	{
		internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static IEnumerable<Collider> Colliders()
		{
			return Host.SceneObjects().Where(go => go.activeInHierarchy)
				.SelectMany(go => go.GetComponents<Collider>()).Where(c => c.enabled).ToArray();
		}

		/// <summary>All layers but Ignore Raycast (layer 2).</summary>
		public const int DefaultRaycastLayers = ~4;
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray, out hitInfo, distance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			foreach (Collider c in Colliders())
				if ((layerMask & (1 << c.gameObject.layer)) != 0 && c.Raycast(ray, out float d) && d <= distance && d < hitInfo.distance)
					hitInfo = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d), normal = -ray.direction };
			return hitInfo.collider != null;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, distance, DefaultRaycastLayers);
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance)
		{
			return Raycast(new Ray(origin, direction), out RaycastHit hit, distance, DefaultRaycastLayers);
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius) { return OverlapSphere(position, radius, -1); }
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			return Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && c.Distance(position) <= radius).ToArray();
		}

		/// <summary>Sends OnTriggerEnter/OnTriggerExit or OnCollisionEnter where two colliders, one with a Rigidbody, begin or stop overlapping.</summary>
		internal static void Step()
		{
			Collider[] all = Colliders().ToArray();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++)
				{
					Collider a = all[i], b = all[j];
					if (a.attachedRigidbody == null && b.attachedRigidbody == null) continue;
					if (a.attachedRigidbody != null && a.attachedRigidbody == b.attachedRigidbody) continue;
					if (a.bounds.Intersects(b.bounds)) now.Add((a, b));
				}
			// Only the enter messages and OnTriggerExit are sent: no Stay messages and no
			// OnCollisionExit, which Unity sends as well.
			foreach (var pair in now.Where(p => !touching.Contains(p)).ToArray())
				Contact(pair.Item1, pair.Item2, pair.Item1.isTrigger || pair.Item2.isTrigger ? "OnTriggerEnter" : "OnCollisionEnter");
			foreach (var pair in touching.Where(p => !now.Contains(p) && p.Item1 && p.Item2).ToArray())
				if (pair.Item1.isTrigger || pair.Item2.isTrigger) Contact(pair.Item1, pair.Item2, "OnTriggerExit");
			touching = now;
		}

		static void Contact(Collider a, Collider b, string message)
		{
			Deliver(a, b, message);
			Deliver(b, a, message);
		}
		static void Deliver(Collider self, Collider other, string message)
		{
			if (!self || !other) return;
			object arg = message == "OnCollisionEnter" ? new Collision { collider = other } : (object)other;
			foreach (MonoBehaviour mb in self.gameObject.GetComponents<MonoBehaviour>())
				if (mb.enabled) Host.Send(mb, message, arg);
		}
	}
}
