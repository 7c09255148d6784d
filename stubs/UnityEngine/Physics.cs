// Stand-in for the Unity engine's physics, plain: rigidbodies move by their velocity with gravity
// down to the ground at y = 0 and friction there; box colliders whose world bounds begin to overlap
// get trigger or collision messages; joints keep their values.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public float mass = 1f;
		public Vector3 velocity;
		public bool isKinematic;
		public Vector3 centerOfMass;

		/// <summary>Changes the velocity by force over mass.</summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position)
		{
			// The position is ignored and the whole force over mass is added at once, while
			// Unity's default Force mode spreads the force over a physics step and also turns the
			// body about the position.
			if (!isKinematic)
				velocity += force / mass;
		}

		/// <summary>Pushes away from the explosion, less the farther off, nothing beyond the radius;
		/// the upwards modifier lowers the centre so the push lifts.</summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
		{
			if (isKinematic)
				return;
			Vector3 away = transform.position - explosionPosition;
			float distance = away.magnitude;
			if (explosionRadius > 0 && distance > explosionRadius)
				return;
			float falloff = explosionRadius > 0 ? 1f - distance / explosionRadius : 1f;
			Vector3 direction = (away + Vector3.up * upwardsModifier).normalized;
			if (direction == Vector3.zero)
				direction = Vector3.up;
			// The mode argument is ignored, so every call changes the velocity by force over mass,
			// while Unity's Force mode scales the push by the physics step.
			velocity += direction * (explosionForce * falloff / mass);
		}

		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
		{
			AddExplosionForce(explosionForce, explosionPosition, explosionRadius, upwardsModifier, ForceMode.Force);
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;

		internal virtual void WorldBounds(out Vector3 center, out Vector3 extents)
		{
			center = transform.position;
			extents = Vector3.zero;
		}

		/// <summary>The rigidbody on this object or the nearest parent.</summary>
		internal Rigidbody body
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody r = t.gameObject.GetComponent<Rigidbody>();
					if (r != null)
						return r;
				}
				return null;
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		public Vector3 extents
		{
			get { return size * 0.5f; }
			set { size = value * 2f; }
		}

		internal override void WorldBounds(out Vector3 worldCenter, out Vector3 worldExtents)
		{
			worldCenter = transform.TransformPoint(center);
			Vector3 e = Vector3.Scale(extents, transform.lossyScale);
			e = new Vector3(Mathf.Abs(e.x), Mathf.Abs(e.y), Mathf.Abs(e.z));
			Quaternion r = transform.rotation;
			Vector3 ax = r * Vector3.right, ay = r * Vector3.up, az = r * Vector3.forward;
			worldExtents = new Vector3(
				Mathf.Abs(ax.x) * e.x + Mathf.Abs(ay.x) * e.y + Mathf.Abs(az.x) * e.z,
				Mathf.Abs(ax.y) * e.x + Mathf.Abs(ay.y) * e.y + Mathf.Abs(az.y) * e.z,
				Mathf.Abs(ax.z) * e.x + Mathf.Abs(ay.z) * e.y + Mathf.Abs(az.z) * e.z);
		}
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public GameObject gameObject;
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts;
	}

	public struct JointLimits
	{
		public float min;
		public float max;
	}

	public class HingeJoint : Component
	{
		public JointLimits limits;
		public float breakForce = float.PositiveInfinity;
		public float breakTorque = float.PositiveInfinity;
	}

	public static class Physics
	{
		const float Gravity = 9.81f;
		const float Friction = 0.8f;
		static List<(Collider, Collider)> touching = new List<(Collider, Collider)>();
		static readonly HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();

		/// <summary>The project's layer collision settings: objects on these two layers never meet.</summary>
		public static void IgnoreLayerCollision(int layer1, int layer2)
		{
			ignoredLayers.Add((Math.Min(layer1, layer2), Math.Max(layer1, layer2)));
		}

		static Collider[] Colliders()
		{
			return Engine.Objects.Where(g => g.activeInHierarchy)
				.SelectMany(g => g.components.OfType<Collider>())
				.Where(c => c.enabled && !c.destroyed).ToArray();
		}

		/// <summary>The colliders whose bounds come within the radius of the position.</summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Colliders().Where(c =>
			{
				c.WorldBounds(out Vector3 center, out Vector3 e);
				Vector3 d = position - center;
				Vector3 outside = new Vector3(Math.Max(Math.Abs(d.x) - e.x, 0), Math.Max(Math.Abs(d.y) - e.y, 0), Math.Max(Math.Abs(d.z) - e.z, 0));
				return outside.magnitude <= radius;
			}).ToArray();
		}

		internal static void Step(float dt)
		{
			foreach (Rigidbody body in Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToArray())
				Move(body, dt);
			Detect();
		}

		static void Move(Rigidbody body, float dt)
		{
			if (body.isKinematic || body.destroyed)
				return;
			Vector3 v = body.velocity;
			Vector3 p = body.transform.position;
			if (p.y > 0)
				v.y -= Gravity * dt;
			p += v * dt;
			if (p.y <= 0)
			{
				p.y = 0;
				if (v.y < 0)
					v.y = 0;
				Vector3 flat = new Vector3(v.x, 0, v.z);
				float speed = flat.magnitude;
				float slow = Friction * Gravity * dt;
				flat = speed <= slow ? Vector3.zero : flat * ((speed - slow) / speed);
				v = new Vector3(flat.x, v.y, flat.z);
			}
			body.velocity = v;
			body.transform.position = p;
		}

		static void Detect()
		{
			Collider[] colliders = Colliders();
			var bounds = new Dictionary<Collider, (Vector3 c, Vector3 e)>();
			foreach (Collider c in colliders)
			{
				c.WorldBounds(out Vector3 center, out Vector3 e);
				bounds[c] = (center, e);
			}
			var now = new List<(Collider, Collider)>();
			var entered = new List<(Collider, Collider)>();
			var before = new HashSet<(Collider, Collider)>(touching);
			for (int i = 0; i < colliders.Length; i++)
				for (int j = i + 1; j < colliders.Length; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (!Meets(a, b) || !Overlap(bounds[a], bounds[b]))
						continue;
					now.Add((a, b));
					if (!before.Contains((a, b)))
						entered.Add((a, b));
				}
			var still = new HashSet<(Collider, Collider)>(now);
			var exited = touching.Where(pair => !still.Contains(pair)).ToArray();
			touching = now;
			foreach (var (a, b) in entered)
			{
				if (a.destroyed || b.destroyed)
					continue;
				if (a.isTrigger || b.isTrigger)
				{
					Message(a, "OnTriggerEnter", b);
					Message(b, "OnTriggerEnter", a);
				}
				else
					Collide(a, b, bounds[a], bounds[b]);
			}
			// Only triggers get exit messages and no Stay messages are sent, while Unity also
			// sends OnCollisionExit, OnCollisionStay and OnTriggerStay.
			foreach (var (a, b) in exited)
				if ((a.isTrigger || b.isTrigger) && !a.destroyed && !b.destroyed)
				{
					Message(a, "OnTriggerExit", b);
					Message(b, "OnTriggerExit", a);
				}
		}

		/// <summary>Two colliders meet when one has a rigidbody, they lie in different objects and
		/// their layers are not set to ignore each other.</summary>
		static bool Meets(Collider a, Collider b)
		{
			// A kinematic rigidbody counts here too, so a kinematic body touching a collider with
			// no rigidbody gets OnCollisionEnter, which Unity gives only when a non-kinematic
			// rigidbody takes part.
			if (a.body == null && b.body == null)
				return false;
			if (a.transform.root == b.transform.root)
				return false;
			int la = a.gameObject.layer, lb = b.gameObject.layer;
			return !ignoredLayers.Contains((Math.Min(la, lb), Math.Max(la, lb)));
		}

		static bool Overlap((Vector3 c, Vector3 e) a, (Vector3 c, Vector3 e) b)
		{
			return Math.Abs(a.c.x - b.c.x) < a.e.x + b.e.x
				&& Math.Abs(a.c.y - b.c.y) < a.e.y + b.e.y
				&& Math.Abs(a.c.z - b.c.z) < a.e.z + b.e.z;
		}

		static void Collide(Collider a, Collider b, (Vector3 c, Vector3 e) ba, (Vector3 c, Vector3 e) bb)
		{
			Rigidbody ra = a.body, rb = b.body;
			Vector3 va = ra != null ? ra.velocity : Vector3.zero;
			Vector3 vb = rb != null ? rb.velocity : Vector3.zero;
			Vector3 min = new Vector3(Math.Max(ba.c.x - ba.e.x, bb.c.x - bb.e.x), Math.Max(ba.c.y - ba.e.y, bb.c.y - bb.e.y), Math.Max(ba.c.z - ba.e.z, bb.c.z - bb.e.z));
			Vector3 max = new Vector3(Math.Min(ba.c.x + ba.e.x, bb.c.x + bb.e.x), Math.Min(ba.c.y + ba.e.y, bb.c.y + bb.e.y), Math.Min(ba.c.z + ba.e.z, bb.c.z + bb.e.z));
			ContactPoint[] contact = { new ContactPoint { point = (min + max) * 0.5f } };
			// The messages are the whole response: the velocities stay as they were, so the bodies
			// pass through each other, while Unity pushes them apart.
			Message(a, "OnCollisionEnter", new Collision { gameObject = b.gameObject, relativeVelocity = va - vb, contacts = contact });
			Message(b, "OnCollisionEnter", new Collision { gameObject = a.gameObject, relativeVelocity = vb - va, contacts = contact });
		}

		/// <summary>The message goes to the collider's object and, if the rigidbody is on a parent,
		/// to the rigidbody's object too.</summary>
		static void Message(Collider to, string message, object argument)
		{
			if (to.destroyed)
				return;
			to.gameObject.SendMessage(message, argument);
			Rigidbody body = to.body;
			if (body != null && body.gameObject != to.gameObject)
				body.gameObject.SendMessage(message, argument);
		}
	}
}
