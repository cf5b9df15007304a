// Stand-in of prime31's CharacterController2D, not that library: moves its object's box through
// the colliders of platformMask, written from this game's scripts.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public class CharacterController2D : MonoBehaviour
	{
		const float skin = 0.01f, tolerance = 0.001f, depth = 0.05f;

		public LayerMask platformMask;
		public bool ignoreOneWayPlatformsThisFrame;
		public bool isGrounded;
		public Vector3 velocity;

		public event Action<RaycastHit2D> onControllerCollidedEvent;
		public event Action<Collider2D> onTriggerEnterEvent;
		public event Action<Collider2D> onTriggerExitEvent;

		// Moves along x, then along y, stopping at the first solid collider of platformMask that
		// the box meets, and out of one that it has sunk into by a little; colliders that it
		// overlaps deeper are passed through.
		public void move(Vector3 delta)
		{
			BoxCollider2D box = GetComponent<BoxCollider2D>();
			List<RaycastHit2D> hits = new List<RaycastHit2D>();
			isGrounded = false;
			Vector3 moved = new Vector3(Sweep(box, delta.x, true, hits), 0);
			transform.position = transform.position + moved;
			moved.y = Sweep(box, delta.y, false, hits);
			transform.position = transform.position + new Vector3(0, moved.y);
			if (Time.deltaTime > 0)
				velocity = moved * (1f / Time.deltaTime);
			ignoreOneWayPlatformsThisFrame = false;
			foreach (RaycastHit2D hit in hits)
				if (onControllerCollidedEvent != null)
					onControllerCollidedEvent(hit);
		}

		float Sweep(BoxCollider2D box, float d, bool x, List<RaycastHit2D> hits)
		{
			if (x && d == 0)
				return d;
			box.Bounds();
			float reach = Math.Abs(d) + (x || d > 0 ? 0 : skin), allowed = Math.Abs(d);
			Collider2D stop = null;
			foreach (Collider2D c in Physics2D.Colliders()) {
				if (c.isTrigger || (platformMask & (1 << c.gameObject.layer)) == 0 || Mine(c.transform))
					continue;
				bool across = x ? box.yMin < c.yMax - tolerance && box.yMax > c.yMin + tolerance : box.xMin < c.xMax - tolerance && box.xMax > c.xMin + tolerance;
				float gap = x ? (d > 0 ? c.xMin - box.xMax : box.xMin - c.xMax) : (d > 0 ? c.yMin - box.yMax : box.yMin - c.yMax);
				if (across && gap >= -depth && gap <= reach) {
					reach = gap;
					allowed = Math.Min(allowed, gap);
					stop = c;
				}
			}
			if (stop == null)
				return d;
			if (!x && d <= 0)
				isGrounded = true;
			Vector2 normal = x ? new Vector2(-Math.Sign(d), 0) : new Vector2(0, d > 0 ? -1 : 1);
			hits.Add(new RaycastHit2D { collider = stop, normal = normal, point = transform.position, fraction = 1 });
			return d < 0 ? -allowed : allowed;
		}

		bool Mine(Transform t)
		{
			for (; t != null; t = t.parent)
				if (t == transform)
					return true;
			return false;
		}

		void OnTriggerEnter2D(Collider2D col)
		{
			if (onTriggerEnterEvent != null)
				onTriggerEnterEvent(col);
		}

		void OnTriggerExit2D(Collider2D col)
		{
			if (onTriggerExitEvent != null)
				onTriggerExitEvent(col);
		}
	}
}
