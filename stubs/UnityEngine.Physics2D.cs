/*
 * Stand-in for Unity's 2D physics: bodies move and turn by their velocities each frame, a hinge keeps
 * two bodies moving together, colliders are boxes for point tests. No gravity, no collision solving:
 * the host delivers contacts with SendMessage.
 */
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity, gravityScale = 1, mass = 1;
		public bool isKinematic;

		public void AddForce (Vector2 force)
		{
			velocity += force / mass;
		}

		public void AddTorque (float torque)
		{
			angularVelocity += torque / mass;
		}
	}

	public class Collider2D : Behaviour
	{
		public Vector2 size = new Vector2 (1, 1);

		internal bool holds (Vector2 p)
		{
			Vector3 c = transform.position;
			return Mathf.Abs (p.x - c.x) <= size.x / 2 && Mathf.Abs (p.y - c.y) <= size.y / 2;
		}
	}

	public class Collision2D
	{
		public GameObject gameObject;

		public Collision2D (GameObject other)
		{
			gameObject = other;
		}
	}

	public struct JointAngleLimits2D
	{
		public float min, max;
	}

	public class HingeJoint2D : Behaviour
	{
		public bool useMotor;
		public JointAngleLimits2D limits;
		public Rigidbody2D connectedBody;
	}

	public static class Physics2D
	{
		public static Collider2D OverlapPoint (Vector2 point)
		{
			return Engine.all<Collider2D> ().Find (c => c.enabled && c.holds (point));
		}

		// A hinge shares its two bodies' momentum; then each dynamic body moves by its velocities.
		internal static void step (float dt)
		{
			foreach (HingeJoint2D j in Engine.all<HingeJoint2D> ()) {
				Rigidbody2D a = j.GetComponent<Rigidbody2D> (), b = j.connectedBody;
				if (a != null && b && !a.isKinematic && !b.isKinematic) {
					a.velocity = b.velocity = (a.velocity * a.mass + b.velocity * b.mass) / (a.mass + b.mass);
				}
			}
			foreach (Rigidbody2D r in Engine.all<Rigidbody2D> ()) {
				if (!r.isKinematic) {
					r.transform.position += (Vector3)(r.velocity * dt);
					r.transform.Rotate (new Vector3 (0, 0, r.angularVelocity * dt));
				}
			}
		}
	}
}
