// Stand-in of the Unity engine, not the engine: 2D physics as the scripts rely on it. Every
// collider is an axis-aligned box; bodies fall and move by their velocity; triggers send messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public Vector2 size = new Vector2(1, 1);
		public Vector2 offset;
		public bool isTrigger;

		internal float xMin, xMax, yMin, yMax;

		// Works out the world box; false when the collider takes no part now.
		internal bool Box()
		{
			if (destroyed || !enabled || !gameObject.live || !gameObject.active)
				return false;
			Bounds();
			return true;
		}

		internal void Bounds()
		{
			Vector3 s = transform.lossyScale, p = transform.position;
			float cx = p.x + offset.x * s.x, cy = p.y + offset.y * s.y;
			xMin = cx - size.x * s.x / 2;
			xMax = cx + size.x * s.x / 2;
			yMin = cy - size.y * s.y / 2;
			yMax = cy + size.y * s.y / 2;
		}

		internal Rigidbody2D attachedRigidbody {
			get {
				for (Transform t = transform; t != null; t = t.parent)
					if (t.GetComponent<Rigidbody2D>() != null)
						return t.GetComponent<Rigidbody2D>();
				return null;
			}
		}
	}

	public class BoxCollider2D : Collider2D
	{
	}

	// An edge is taken as a box too.
	public class EdgeCollider2D : Collider2D
	{
	}

	public class Rigidbody2D : Component
	{
		public bool isKinematic;
		public float gravityScale = 1;
		public Vector2 velocity;
		public float angularVelocity;
		Vector2 force;

		public void AddForce(Vector2 f)
		{
			// The force is added as an acceleration with no mass and is read only in Step; Unity
			// divides it by the body's mass.
			force = force + f;
		}

		public void AddTorque(float torque)
		{
			// Torque goes straight into angularVelocity, which Step never reads, while Unity
			// scales it by the body's inertia.
			angularVelocity += torque;
		}

		internal void Step(float dt)
		{
			velocity = velocity + (new Vector2(0, -9.81f * gravityScale) + force) * dt;
			force = new Vector2(0, 0);
			// The body moves with no collision response and passes through colliders, unlike
			// Unity's solver.
			transform.position = transform.position + (Vector3)(velocity * dt);
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 normal;
		public Vector2 point;
		public float fraction;

		public Transform transform { get { return collider == null ? null : collider.transform; } }

		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D
	{
		internal static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		internal static List<Collider2D> Colliders()
		{
			List<Collider2D> list = new List<Collider2D>();
			foreach (GameObject go in Engine.Live(false))
				foreach (Component c in go.components)
					if (c is Collider2D col && col.Box())
						list.Add(col);
			return list;
		}

		public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
		{
			RaycastHit2D[] hits = LinecastAll(start, end, layerMask);
			return hits.Length > 0 ? hits[0] : new RaycastHit2D();
		}

		// Every collider that the segment meets, nearest first; a box that holds the start is met
		// at distance 0.
		public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end, int layerMask)
		{
			List<RaycastHit2D> hits = new List<RaycastHit2D>();
			Vector2 d = end - start;
			foreach (Collider2D c in Colliders()) {
				if ((layerMask & (1 << c.gameObject.layer)) == 0)
					continue;
				float enter = 0, exit = 1;
				Vector2 normal = new Vector2(-Math.Sign(d.x), -Math.Sign(d.y));
				if (!Slab(start.x, d.x, c.xMin, c.xMax, ref enter, ref exit, ref normal, true) || !Slab(start.y, d.y, c.yMin, c.yMax, ref enter, ref exit, ref normal, false))
					continue;
				hits.Add(new RaycastHit2D { collider = c, normal = normal, point = start + d * enter, fraction = enter });
			}
			hits.Sort((a, b) => a.fraction.CompareTo(b.fraction));
			return hits.ToArray();
		}

		static bool Slab(float s, float d, float min, float max, ref float enter, ref float exit, ref Vector2 normal, bool x)
		{
			if (Math.Abs(d) < 1e-7f)
				return s >= min && s <= max;
			float t1 = (min - s) / d, t2 = (max - s) / d;
			if (t1 > t2) {
				float t = t1;
				t1 = t2;
				t2 = t;
			}
			if (t1 > enter) {
				enter = t1;
				normal = x ? new Vector2(-Math.Sign(d), 0) : new Vector2(0, -Math.Sign(d));
			}
			exit = Math.Min(exit, t2);
			return enter <= exit;
		}

		// Moves the falling bodies, then sends the trigger messages of the pairs that began or
		// ended touching.
		internal static void Step()
		{
			foreach (GameObject go in Engine.Live(false)) {
				Rigidbody2D body = go.GetComponent<Rigidbody2D>();
				if (body != null && !body.isKinematic)
					body.Step(Time.deltaTime);
			}
			List<Collider2D> all = Colliders();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++) {
					Collider2D a = all[i], b = all[j];
					Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if ((a.isTrigger || b.isTrigger) && (ra != null || rb != null) && ra != rb && Touch(a, b))
						now.Add((a, b));
				}
			// No OnTriggerStay2D is sent, unlike Unity, which sends it to pairs that are still
			// touching.
			foreach ((Collider2D a, Collider2D b) in new List<(Collider2D, Collider2D)>(touching))
				if (!now.Contains((a, b))) {
					touching.Remove((a, b));
					Send(a, b, "OnTriggerExit2D");
					Send(b, a, "OnTriggerExit2D");
				}
			foreach ((Collider2D a, Collider2D b) in now)
				if (!touching.Contains((a, b)) && a.Box() && b.Box()) {
					touching.Add((a, b));
					Send(a, b, "OnTriggerEnter2D");
					Send(b, a, "OnTriggerEnter2D");
				}
		}

		static bool Touch(Collider2D a, Collider2D b)
		{
			return a.xMin <= b.xMax + 0.01f && b.xMin <= a.xMax + 0.01f && a.yMin <= b.yMax + 0.01f && b.yMin <= a.yMax + 0.01f;
		}

		static void Send(Collider2D to, Collider2D other, string message)
		{
			if (to.destroyed || !to.gameObject.live || !to.gameObject.active)
				return;
			foreach (Component c in to.gameObject.components.ToArray())
				if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed)
					Engine.Send(mb, message, other);
		}
	}
}
