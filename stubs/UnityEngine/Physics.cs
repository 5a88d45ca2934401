// Stand-in for the physics engine, kept plain: rigidbodies are integrated each fixed step, every
// collider is a sphere, and overlapping pairs get the trigger or collision messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1, drag, angularDrag = 0.05f;
		public bool freezeRotation;
		Vector3 force, torque;
		public void AddForce(Vector3 f) => force += f;
		public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));
		public void AddRelativeForce(Vector3 f) => force += transform.TransformDirection(f);
		public void AddRelativeForce(float x, float y, float z) => AddRelativeForce(new Vector3(x, y, z));
		public void AddRelativeTorque(float x, float y, float z) => torque += transform.TransformDirection(new Vector3(x, y, z));

		internal void Integrate(float dt)
		{
			// No gravity is added to the force, unlike Unity, where a rigidbody falls by default.
			velocity = (velocity + force / mass * dt) * Math.Max(0, 1 - drag * dt);
			angularVelocity = (angularVelocity + torque / mass * dt) * Math.Max(0, 1 - angularDrag * dt);
			force = torque = Vector3.zero;
			transform.position += velocity * dt;
			if (freezeRotation) angularVelocity = Vector3.zero;
			else if (angularVelocity.sqrMagnitude > 0)
				transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		public Rigidbody attachedRigidbody
		{
			get { for (var t = transform; t != null; t = t.parent) if (t.rigidbody) return t.rigidbody; return null; }
		}
		/// <summary>
		/// A collider that is not a SphereCollider has radius 0, so it acts as a single point at
		/// its transform's position. Unity gives each collider its own shape.
		/// </summary>
		internal virtual float WorldRadius => 0;
		internal Vector3 Center => transform.position;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override float WorldRadius
		{
			get { var s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }
		}
	}

	/// <summary>
	/// Carries no point, normal or other data, unlike Unity's ContactPoint.
	/// </summary>
	public struct ContactPoint { }

	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts;
		public GameObject gameObject => collider.gameObject;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public static class Physics
	{
		static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
		static HashSet<(Collider a, Collider b)> touching = new HashSet<(Collider, Collider)>();

		internal static void Reset() { ignored.Clear(); touching.Clear(); }

		public static void IgnoreCollision(Collider a, Collider b) => IgnoreCollision(a, b, true);
		public static void IgnoreCollision(Collider a, Collider b, bool ignore)
		{
			if (ignore) { ignored.Add((a, b)); ignored.Add((b, a)); } else { ignored.Remove((a, b)); ignored.Remove((b, a)); }
		}

		static List<Collider> Colliders() => Engine.Live().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed).ToList();

		public static Collider[] OverlapSphere(Vector3 position, float radius) =>
			Colliders().Where(c => Vector3.Distance(c.Center, position) <= radius + c.WorldRadius).ToArray();

		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit { distance = float.MaxValue };
			foreach (var c in Colliders())
			{
				Vector3 oc = c.Center - ray.origin;
				float along = Vector3.Dot(oc, ray.direction), r = c.WorldRadius;
				float d2 = oc.sqrMagnitude - along * along;
				if (d2 > r * r) continue;
				float t = along - (float)Math.Sqrt(r * r - d2);
				if (t < 0) t = along + (float)Math.Sqrt(r * r - d2);
				if (t < 0 || t > distance || t >= hit.distance) continue;
				hit = new RaycastHit { collider = c, distance = t };
			}
			return hit.collider != null;
		}

		internal static void Step(float dt)
		{
			foreach (var rb in Engine.Live().SelectMany(g => g.components.OfType<Rigidbody>()).ToArray()) rb.Integrate(dt);
			var cs = Colliders();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < cs.Count; i++)
				for (int j = i + 1; j < cs.Count; j++)
				{
					Collider a = cs[i], b = cs[j];
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if (a.gameObject == b.gameObject || (ra == null && rb == null) || ra == rb || ignored.Contains((a, b))) continue;
					if (Vector3.Distance(a.Center, b.Center) < a.WorldRadius + b.WorldRadius) now.Add((a, b));
				}
			foreach (var p in now) Contact(p.Item1, p.Item2, touching.Contains(p) ? "Stay" : "Enter");
			foreach (var p in touching) if (!now.Contains(p) && p.a && p.b && p.a.enabled && p.b.enabled) Contact(p.a, p.b, "Exit");
			touching = now;
		}

		static void Contact(Collider a, Collider b, string phase)
		{
			// An object deactivated by an earlier message of this step has left the physics scene.
			if (!a.gameObject.active || !b.gameObject.active) return;
			if (a.isTrigger || b.isTrigger) { Tell(a, "OnTrigger" + phase, b); Tell(b, "OnTrigger" + phase, a); return; }
			var contacts = new[] { new ContactPoint() };
			Tell(a, "OnCollision" + phase, new Collision { collider = b, contacts = contacts });
			Tell(b, "OnCollision" + phase, new Collision { collider = a, contacts = contacts });
		}

		static void Tell(Collider c, string message, object arg)
		{
			if (!c) return;
			c.gameObject.SendMessage(message, arg);
			var rb = c.attachedRigidbody;
			if (rb && rb.gameObject != c.gameObject) rb.gameObject.SendMessage(message, arg);
		}
	}
}
