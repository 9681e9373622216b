// Stand-in for the Unity engine (not the engine): colliders, trigger and collision messages, ray casts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;

		/// <summary>Ray distance to the surface, or -1 when the ray misses or starts inside.</summary>
		internal virtual float Cast(Ray ray) { return -1; }
		internal virtual Vector3 Closest(Vector3 p) { return transform.position; }
		internal virtual float Radius { get { return 0; } }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override float Radius { get { return radius; } }

		internal override Vector3 Closest(Vector3 p)
		{
			Vector3 d = p - transform.position;
			return d.magnitude <= radius ? p : transform.position + d.normalized * radius;
		}

		internal override float Cast(Ray ray)
		{
			Vector3 m = ray.origin - transform.position;
			float b = m.x * ray.direction.x + m.y * ray.direction.y + m.z * ray.direction.z;
			float c = m.sqrMagnitude - radius * radius;
			if (c <= 0 || b > 0) return -1;
			float disc = b * b - c;
			return disc < 0 ? -1 : -b - (float)Math.Sqrt(disc);
		}
	}

	public class CharacterController : SphereCollider
	{
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		/// <summary>
		/// Boxes here are axis-aligned and sized by size alone, ignoring the transform's rotation
		/// and scale, which Unity's BoxCollider applies.
		/// </summary>
		internal override Vector3 Closest(Vector3 p)
		{
			Vector3 c = transform.position, h = size / 2;
			return new Vector3(Math.Clamp(p.x, c.x - h.x, c.x + h.x), Math.Clamp(p.y, c.y - h.y, c.y + h.y), Math.Clamp(p.z, c.z - h.z, c.z + h.z));
		}

		internal override float Cast(Ray ray)
		{
			if (Closest(ray.origin) == ray.origin) return -1;
			float near = float.MinValue, far = float.MaxValue;
			Vector3 c = transform.position, h = size / 2;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { c.x - h.x, c.y - h.y, c.z - h.z }, hi = { c.x + h.x, c.y + h.y, c.z + h.z };
			for (int i = 0; i < 3; i++)
			{
				if (d[i] == 0)
				{
					if (o[i] < lo[i] || o[i] > hi[i]) return -1;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far && near >= 0 ? near : -1;
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
	}

	public class Collision
	{
		public Collider collider;
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }

		public static int NameToLayer(string layerName)
		{
			// Only the six built-in slots are named, so any project-defined layer name gives -1
			// here, unlike Unity, which returns that layer's index.
			return Array.IndexOf(new[] { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" }, layerName);
		}
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void Reset()
		{
			ignored.Clear();
			touching.Clear();
		}

		static (Collider, Collider) Pair(Collider a, Collider b)
		{
			return a.GetHashCode() < b.GetHashCode() ? (a, b) : (b, a);
		}

		public static void IgnoreCollision(Collider a, Collider b) { IgnoreCollision(a, b, true); }

		public static void IgnoreCollision(Collider a, Collider b, bool ignore)
		{
			if (a == null || b == null) return;
			if (ignore) ignored.Add(Pair(a, b));
			else ignored.Remove(Pair(a, b));
		}

		static List<Collider> Active()
		{
			return Engine.Found(typeof(Collider)).Cast<Collider>().ToList();
		}

		static bool Overlaps(Collider a, Collider b)
		{
			if (a is BoxCollider && b is BoxCollider)
			{
				Vector3 d = a.transform.position - b.transform.position, s = (((BoxCollider)a).size + ((BoxCollider)b).size) / 2;
				return Math.Abs(d.x) <= s.x && Math.Abs(d.y) <= s.y && Math.Abs(d.z) <= s.z;
			}
			if (a is BoxCollider) (a, b) = (b, a);
			return Vector3.Distance(a.transform.position, b.Closest(a.transform.position)) <= a.Radius;
		}

		/// <summary>Enter once when two colliders begin to overlap, Stay while trigger pairs do.</summary>
		internal static void Step()
		{
			List<Collider> all = Active();
			var now = new HashSet<(Collider, Collider)>();
			var messages = new List<(Collider, Collider, string)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					var pair = Pair(a, b);
					if (a.gameObject == b.gameObject || ignored.Contains(pair) || !Overlaps(a, b)) continue;
					now.Add(pair);
					bool trigger = a.isTrigger || b.isTrigger;
					// Only Enter messages and trigger Stay messages are produced, and no Rigidbody
					// is needed; Unity also sends Exit and OnCollisionStay messages and needs a
					// Rigidbody or CharacterController on one side.
					if (!touching.Contains(pair)) messages.Add((a, b, trigger ? "OnTriggerEnter" : "OnCollisionEnter"));
					else if (trigger) messages.Add((a, b, "OnTriggerStay"));
				}
			touching = now;
			foreach (var (a, b, message) in messages)
			{
				Deliver(a, b, message);
				Deliver(b, a, message);
			}
		}

		static void Deliver(Collider to, Collider other, string message)
		{
			if (!Object.Alive(to) || !Object.Alive(other)) return;
			object value = message == "OnCollisionEnter" ? new Collision { collider = other } : (object)other;
			Engine.Send(to.gameObject, message, value, true, false);
		}

		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = new RaycastHit();
			float best = maxDistance;
			foreach (Collider c in Active())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float t = c.Cast(ray);
				if (t >= 0 && t <= best)
				{
					best = t;
					hit = new RaycastHit { point = ray.origin + ray.direction * t, collider = c };
				}
			}
			return hit.collider != null;
		}
	}
}
