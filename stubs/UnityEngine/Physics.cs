// Stand-in for the Unity engine (UnityEngine): plain physics. Rigid bodies under gravity and forces,
// spheres pushed out of axis-aligned boxes, OnCollisionEnter on both sides of a new contact.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity physics with one step. Step moves every active body by gravity and velocity.
	/// It then pushes a body's own SphereCollider out of each enabled BoxCollider on another object
	/// and strips the velocity heading into that face. It sends OnCollisionEnter to both objects
	/// only for pairs that were not touching in the step before. Sphere-to-sphere and mesh contacts
	/// are never resolved, unlike Unity.
	/// </summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		/// <summary>
		/// Step never applies angularVelocity, so bodies do not spin, unlike Unity.
		/// </summary>
		public Vector3 angularVelocity { get; set; }
		public bool useGravity { get; set; } = true;
		public RigidbodyConstraints constraints { get; set; }

		// Every body weighs 1, so a force and an acceleration act alike.
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) => velocity += force * Time.fixedDeltaTime;

		internal bool Frozen(int axis) => ((int)constraints & (2 << axis)) != 0;

		internal Vector3 KeepFrozen(Vector3 v, Vector3 frozenValue) =>
			new Vector3(Frozen(0) ? frozenValue.x : v.x, Frozen(1) ? frozenValue.y : v.y, Frozen(2) ? frozenValue.z : v.z);
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class SphereCollider : Collider
	{
		public float radius { get; set; } = 0.5f;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;
	}

	// Has no shape here: nothing collides with it.
	public class MeshCollider : Collider
	{
	}

	public class Collision
	{
		public Collider collider { get; }
		public GameObject gameObject => collider.gameObject;
		internal Collision(Collider collider) { this.collider = collider; }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
		const float ContactSlop = 0.01f;

		static float Radius(SphereCollider s)
		{
			Vector3 scale = s.transform.lossyScale;
			return s.radius * Math.Max(Math.Abs(scale.x), Math.Max(Math.Abs(scale.y), Math.Abs(scale.z)));
		}

		// The push that takes the sphere out of the box, or null when they do not touch.
		static Vector3? Penetration(Vector3 c, float r, BoxCollider box)
		{
			Vector3 scale = box.transform.lossyScale, boxCenter = box.transform.position;
			Vector3 half = Vector3.Scale(box.size, scale) / 2f;
			half = new Vector3(Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z));
			Vector3 min = boxCenter - half, max = boxCenter + half;
			Vector3 closest = new Vector3(Math.Clamp(c.x, min.x, max.x), Math.Clamp(c.y, min.y, max.y), Math.Clamp(c.z, min.z, max.z));
			Vector3 d = c - closest;
			float dist = d.magnitude;
			if (dist > r + ContactSlop) return null;
			if (dist > 1e-5f) return d / dist * Math.Max(0f, r - dist);
			// The centre is inside the box: out through the nearest face.
			Vector3 best = Vector3.zero;
			float bestDepth = float.MaxValue;
			for (int axis = 0; axis < 3; axis++)
			{
				Vector3 unit = axis == 0 ? Vector3.right : axis == 1 ? Vector3.up : Vector3.forward;
				if (max[axis] - c[axis] < bestDepth) { bestDepth = max[axis] - c[axis]; best = unit; }
				if (c[axis] - min[axis] < bestDepth) { bestDepth = c[axis] - min[axis]; best = -unit; }
			}
			return best * (bestDepth + r);
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			List<Collider> found = Engine.Active<BoxCollider>().Where(b => b.enabled && Penetration(position, radius - ContactSlop, b) != null).Cast<Collider>().ToList();
			found.AddRange(Engine.Active<SphereCollider>().Where(s => s.enabled && Vector3.Distance(s.transform.position, position) <= radius + Radius(s)));
			return found.ToArray();
		}

		internal static void Step(float dt)
		{
			List<Rigidbody> bodies = Engine.Active<Rigidbody>();
			foreach (Rigidbody body in bodies)
			{
				if (body.useGravity) body.velocity += gravity * dt;
				body.velocity = body.KeepFrozen(body.velocity, Vector3.zero);
				body.transform.position += body.velocity * dt;
			}

			List<BoxCollider> boxes = Engine.Active<BoxCollider>().Where(b => b.enabled).ToList();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
			foreach (Rigidbody body in bodies)
			{
				SphereCollider sphere = body.GetComponent<SphereCollider>();
				if (sphere == null || !sphere.enabled) continue;
				foreach (BoxCollider box in boxes.Where(b => b.gameObject != body.gameObject))
				{
					Vector3? push = Penetration(sphere.transform.position, Radius(sphere), box);
					if (push == null) continue;
					Vector3 p = push.Value;
					body.transform.position = body.KeepFrozen(body.transform.position + p, body.transform.position);
					if (p.magnitude > 0)
					{
						Vector3 n = p / p.magnitude;
						float into = Vector3.Dot(body.velocity, n);
						if (into < 0) body.velocity -= n * into;
					}
					now.Add((sphere, box));
					if (!contacts.Contains((sphere, box))) entered.Add((sphere, box));
				}
			}
			contacts = now;
			foreach ((Collider sphere, Collider box) in entered)
			{
				Engine.SendAll(sphere.gameObject, "OnCollisionEnter", new Collision(box));
				Engine.SendAll(box.gameObject, "OnCollisionEnter", new Collision(sphere));
			}
		}
	}
}
