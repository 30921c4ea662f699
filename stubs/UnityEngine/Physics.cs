// Stand-in for Unity's physics (UnityEngine), kept plain: axis-aligned box colliders, rigidbodies
// that move by their velocity and rest on static colliders, and trigger enter and exit messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal Vector3 Min { get { return transform.TransformPoint(center) - Half; } }
		internal Vector3 Max { get { return transform.TransformPoint(center) + Half; } }
		Vector3 Half { get { Vector3 s = Vector3.Scale(size, transform.lossyScale) / 2f; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)); } }

		internal static bool Overlap((Vector3 min, Vector3 max) a, (Vector3 min, Vector3 max) b)
		{
			return a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y && a.min.z < b.max.z && b.min.z < a.max.z;
		}
	}

	public class Rigidbody : Component
	{
		public float mass = 1f;
		public float drag;
		public Vector3 velocity;
		/// <summary>Radians per second.</summary>
		public Vector3 angularVelocity;
		public bool useGravity = true;
		public RigidbodyConstraints constraints;

		/// <summary>A force applied over one fixed step.</summary>
		public void AddForce(Vector3 force) { velocity += force * Time.fixedDeltaTime / mass; }

		public void AddTorque(Vector3 torque) { angularVelocity += torque * Time.fixedDeltaTime / mass; }

		bool Frozen(RigidbodyConstraints c) { return (constraints & c) != 0; }

		internal void Move(float dt, List<BoxCollider> statics)
		{
			if (useGravity) velocity += new Vector3(0, -9.81f, 0) * dt;
			velocity *= Math.Max(0f, 1f - drag * dt);
			if (Frozen(RigidbodyConstraints.FreezePositionX)) velocity.x = 0;
			if (Frozen(RigidbodyConstraints.FreezePositionY)) velocity.y = 0;
			if (Frozen(RigidbodyConstraints.FreezePositionZ)) velocity.z = 0;
			transform.position += velocity * dt;
			Vector3 w = angularVelocity * (dt * 180f / (float)Math.PI);
			if (Frozen(RigidbodyConstraints.FreezeRotationX)) w.x = 0;
			if (Frozen(RigidbodyConstraints.FreezeRotationY)) w.y = 0;
			if (Frozen(RigidbodyConstraints.FreezeRotationZ)) w.z = 0;
			transform.rotation = Quaternion.Euler(w) * transform.rotation;
			// Comes to rest on top of a static collider that its body sinks into from above.
			BoxCollider body = gameObject.components.OfType<BoxCollider>().FirstOrDefault(c => c.enabled && !c.isTrigger);
			if (body == null) return;
			foreach (BoxCollider s in statics) {
				Vector3 a0 = body.Min, a1 = body.Max, b0 = s.Min, b1 = s.Max;
				float mid = (a0.y + a1.y) / 2f;
				if (a0.x < b1.x && b0.x < a1.x && a0.z < b1.z && b0.z < a1.z && a0.y < b1.y && mid >= b1.y) {
					transform.position += new Vector3(0, b1.y - a0.y, 0);
					if (velocity.y < 0) velocity.y = 0;
				}
			}
		}
	}

	public class Collision
	{
	}

	/// <summary>The physics step that the frame loop runs after LateUpdate.</summary>
	static class Physics
	{
		static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

		internal static void Reset() { touching.Clear(); }

		internal static void Step(float dt)
		{
			List<GameObject> live = Host.objects.Where(g => g.InScene && g.activeInHierarchy).ToList();
			List<BoxCollider> cols = live.SelectMany(g => g.components.OfType<BoxCollider>()).Where(c => c.enabled).ToList();
			Dictionary<BoxCollider, Rigidbody> body = cols.ToDictionary(c => c, c => c.attachedRigidbody);
			List<BoxCollider> statics = cols.Where(c => !c.isTrigger && body[c] == null).ToList();
			foreach (Rigidbody rb in live.SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
				rb.Move(dt, statics);

			Dictionary<BoxCollider, (Vector3, Vector3)> bounds = cols.ToDictionary(c => c, c => (c.Min, c.Max));
			HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++) {
					BoxCollider a = cols[i], b = cols[j];
					Rigidbody ra = body[a], rb = body[b];
					if ((ra == null && rb == null) || (!a.isTrigger && !b.isTrigger) || (ra != null && ra == rb)) continue;
					if (BoxCollider.Overlap(bounds[a], bounds[b])) now.Add((a, b));
				}
			foreach (var p in now.Where(p => !touching.Contains(p)).ToList()) Send(p, "OnTriggerEnter");
			foreach (var p in touching.Where(p => !now.Contains(p)).ToList())
				if (Alive(p.Item1) && Alive(p.Item2)) Send(p, "OnTriggerExit");
			touching = now;
		}

		static bool Alive(BoxCollider c) { return c != null && c.gameObject.InScene && c.gameObject.activeInHierarchy; }

		static void Send((BoxCollider a, BoxCollider b) p, string message)
		{
			foreach (MonoBehaviour mb in p.a.gameObject.components.OfType<MonoBehaviour>().ToList()) Host.Send(mb, message, p.b);
			foreach (MonoBehaviour mb in p.b.gameObject.components.OfType<MonoBehaviour>().ToList()) Host.Send(mb, message, p.a);
		}
	}
}
