// Stand-in for UnityEngine physics (engine not available here): colliders are their world bounds; rays, overlaps, body motion and contacts answer from them; forces, drag and ground friction change a body's velocity; no rotation dynamics or bounce; joints store values.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	[Flags]
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public struct ContactPoint
	{
		public Vector3 point;
		public Vector3 normal;
	}

	public class Collision
	{
		public Collider collider;
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts = new ContactPoint[0];
		public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	/// Queries answer from the enabled colliders' world bounds; each frame the engine's loop calls Simulate.
	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		const int DefaultRaycastLayers = ~4;
		const float Skin = 0.001f;

		internal static List<Collider> colliders = new List<Collider>();
		internal static List<Rigidbody> bodies = new List<Rigidbody>();
		static HashSet<long> ignoredPairs = new HashSet<long>();
		static int[] ignoredLayers = new int[32];
		static Dictionary<long, Collider[]> touching = new Dictionary<long, Collider[]>();

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) { return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { return Raycast(origin, direction, out hitInfo, maxDistance, DefaultRaycastLayers); }

		/// The nearest collider of the mask that the ray enters within maxDistance (one it starts inside is not hit).
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			Ray ray = new Ray(origin, direction);
			foreach (Collider c in Active())
			{
				RaycastHit hit;
				if ((layerMask & (1 << c.gameObject.layer)) != 0 && c.Raycast(ray, out hit, maxDistance) && (!found || hit.distance < hitInfo.distance))
				{
					hitInfo = hit;
					found = true;
				}
			}
			return found;
		}

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo) { return Raycast(start, end - start, out hitInfo, (end - start).magnitude, DefaultRaycastLayers); }
		public static bool Linecast(Vector3 start, Vector3 end, int layerMask) { RaycastHit hit; return Raycast(start, end - start, out hit, (end - start).magnitude, layerMask); }

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			List<Collider> found = new List<Collider>();
			foreach (Collider c in Active())
			{
				Bounds b = c.bounds;
				if ((Vector3.Max(b.min, Vector3.Min(position, b.max)) - position).magnitude <= radius)
					found.Add(c);
			}
			return found.ToArray();
		}

		public static void IgnoreCollision(Collider a, Collider b) { ignoredPairs.Add(Key(a, b)); }
		public static void IgnoreLayerCollision(int layer1, int layer2) { ignoredLayers[layer1] |= 1 << layer2; ignoredLayers[layer2] |= 1 << layer1; }

		static long Key(Collider a, Collider b)
		{
			int x = a.GetInstanceID(), y = b.GetInstanceID();
			return x < y ? ((long)x << 32) | (uint)y : ((long)y << 32) | (uint)x;
		}

		internal static void Reset()
		{
			colliders.Clear();
			bodies.Clear();
			ignoredPairs.Clear();
			ignoredLayers = new int[32];
			touching.Clear();
		}

		internal static List<Collider> Active()
		{
			colliders.RemoveAll(c => c.destroyed);
			return colliders.FindAll(c => c.enabled && c.gameObject.inScene && c.gameObject.activeInHierarchy);
		}

		// The object that moves a collider: its Rigidbody's (on it or a parent), else its own.
		static GameObject Body(Collider c)
		{
			Rigidbody body = c.GetComponentInParent<Rigidbody>();
			return body ? body.gameObject : c.gameObject;
		}

		static bool Ignored(Collider a, Collider b)
		{
			return (ignoredLayers[a.gameObject.layer] & (1 << b.gameObject.layer)) != 0 || ignoredPairs.Contains(Key(a, b));
		}

		/// Moves the box by motion, one axis after another (y, x, z), stopping where a solid collider of
		/// another body is in the way; returns the motion done, what blocked it and the collider that stopped it below.
		internal static Vector3 Sweep(Bounds box, Vector3 motion, List<Collider> own, List<Collider> active, out CollisionFlags flags, out Collider below)
		{
			flags = CollisionFlags.None;
			below = null;
			foreach (int axis in new[] { 1, 0, 2 })
			{
				float d = motion[axis];
				if (d == 0f)
					continue;
				int u = (axis + 1) % 3, v = (axis + 2) % 3;
				foreach (Collider o in active)
				{
					if (o.isTrigger || own.Contains(o) || own.Exists(c => Ignored(c, o)))
						continue;
					Bounds ob = o.bounds;
					if (box.min[u] >= ob.max[u] - Skin || box.max[u] <= ob.min[u] + Skin || box.min[v] >= ob.max[v] - Skin || box.max[v] <= ob.min[v] + Skin)
						continue;
					float limit = d < 0f ? ob.max[axis] - box.min[axis] : ob.min[axis] - box.max[axis];
					if (d < 0f ? (limit <= Skin && limit > d) : (limit >= -Skin && limit < d))
					{
						d = Math.Abs(limit) <= Skin ? 0f : limit;
						flags |= axis != 1 ? CollisionFlags.Sides : motion.y < 0f ? CollisionFlags.Below : CollisionFlags.Above;
						if (axis == 1 && motion.y < 0f)
							below = o;
					}
				}
				motion[axis] = d;
				Vector3 c0 = box.center;
				c0[axis] += d;
				box.center = c0;
			}
			return motion;
		}

		/// One physics step: non-kinematic bodies move by their velocity (with gravity and drag; a body stopped
		/// by a collider below loses sideways speed to friction before it slides), then contacts are sent.
		internal static void Simulate(float dt)
		{
			List<Collider> active = Active();
			bodies.RemoveAll(b => b.destroyed);
			foreach (Rigidbody rb in bodies.ToArray())
			{
				if (rb.isKinematic || !rb.gameObject.inScene || !rb.gameObject.activeInHierarchy)
					continue;
				if (rb.useGravity)
					rb.velocity += gravity * dt;
				rb.velocity *= Math.Max(0f, 1f - rb.drag * dt);
				for (int axis = 0; axis < 3; axis++)
					if (((int)rb.constraints & ((int)RigidbodyConstraints.FreezePositionX << axis)) != 0)
						rb.velocity[axis] = 0f;
				List<Collider> own = active.FindAll(c => Body(c) == rb.gameObject);
				List<Collider> solid = own.FindAll(c => !c.isTrigger && !(c is CharacterController));
				Vector3 motion = rb.velocity * dt;
				CollisionFlags flags = CollisionFlags.None;
				if (solid.Count > 0)
				{
					Bounds box = solid[0].bounds;
					foreach (Collider c in solid)
						box.Encapsulate(c.bounds);
					Vector3 wanted = motion;
					Collider ground;
					motion.y = Sweep(box, new Vector3(0f, motion.y, 0f), own, active, out flags, out ground).y;
					if (ground != null)
					{
						Collider lowest = solid.Find(c => c.bounds.min.y == box.min.y) ?? solid[0];
						Rub(rb, (lowest.material.dynamicFriction + ground.material.dynamicFriction) / 2f, dt);
						wanted.x = rb.velocity.x * dt;
						wanted.z = rb.velocity.z * dt;
					}
					box.center += new Vector3(0f, motion.y, 0f);
					CollisionFlags side;
					Vector3 slide = Sweep(box, new Vector3(wanted.x, 0f, wanted.z), own, active, out side, out ground);
					motion = new Vector3(slide.x, motion.y, slide.z);
					flags |= side;
					for (int axis = 0; axis < 3; axis++)
						if (motion[axis] != wanted[axis])
							rb.velocity[axis] = 0f;
				}
				rb.transform.position += motion;
			}
			SendContacts(active);
		}

		// Sideways speed falls by the friction times gravity's strength over the step, down to zero and never past it.
		static void Rub(Rigidbody rb, float friction, float dt)
		{
			Vector3 side = new Vector3(rb.velocity.x, 0f, rb.velocity.z);
			float speed = side.magnitude;
			if (speed > 0f)
				rb.velocity -= side * (Math.Min(speed, friction * gravity.magnitude * dt) / speed);
		}

		// Enter when the bounds of two colliders start to touch, Exit when they part; one of them needs a body.
		static void SendContacts(List<Collider> active)
		{
			Dictionary<long, Collider[]> now = new Dictionary<long, Collider[]>();
			GameObject[] body = active.ConvertAll(Body).ToArray();
			bool[] moves = active.ConvertAll(Moves).ToArray();
			// Each box grows by half the skin on every side, so boxes within the skin of each other touch.
			Bounds[] bounds = active.ConvertAll(c => { Bounds b = c.bounds; b.Expand(Skin); return b; }).ToArray();
			for (int i = 0; i < active.Count; i++)
				for (int j = i + 1; j < active.Count; j++)
				{
					Collider a = active[i], b = active[j];
					if (!moves[i] && !moves[j] || body[i] == body[j] || Ignored(a, b))
						continue;
					if (bounds[i].Intersects(bounds[j]))
						now[Key(a, b)] = new[] { a, b };
				}
			foreach (KeyValuePair<long, Collider[]> pair in now)
				if (!touching.ContainsKey(pair.Key))
					Contact(pair.Value[0], pair.Value[1], true);
			foreach (KeyValuePair<long, Collider[]> pair in touching)
				if (!now.ContainsKey(pair.Key) && active.Contains(pair.Value[0]) && active.Contains(pair.Value[1]))
					Contact(pair.Value[0], pair.Value[1], false);
			touching = now;
		}

		static bool Moves(Collider c)
		{
			return c.GetComponentInParent<Rigidbody>() || c.GetComponent<CharacterController>();
		}

		static void Contact(Collider a, Collider b, bool enter)
		{
			bool trigger = a.isTrigger || b.isTrigger;
			string message = (trigger ? "OnTrigger" : "OnCollision") + (enter ? "Enter" : "Exit");
			Send(a, b, message, trigger);
			Send(b, a, message, trigger);
		}

		// The message goes to the collider's object and to its body's object, with the other collider (or a Collision naming it).
		static void Send(Collider to, Collider other, string message, bool trigger)
		{
			object arg = other;
			if (!trigger)
			{
				Bounds mine = to.bounds, theirs = other.bounds;
				Vector3 normal = Vector3.zero, gap = mine.center - theirs.center;
				int axis = 0;
				for (int i = 1; i < 3; i++)
					if (mine.extents[i] + theirs.extents[i] - Math.Abs(gap[i]) < mine.extents[axis] + theirs.extents[axis] - Math.Abs(gap[axis]))
						axis = i;
				normal[axis] = gap[axis] < 0f ? -1f : 1f;
				Rigidbody mineBody = to.GetComponentInParent<Rigidbody>(), theirBody = other.GetComponentInParent<Rigidbody>();
				Collision collision = new Collision();
				collision.collider = other;
				collision.relativeVelocity = (theirBody ? theirBody.velocity : Vector3.zero) - (mineBody ? mineBody.velocity : Vector3.zero);
				collision.contacts = new[] { new ContactPoint { point = Vector3.Max(mine.min, Vector3.Min(theirs.center, mine.max)), normal = normal } };
				arg = collision;
			}
			GameObject body = Body(to);
			Engine.SendMessage(to.gameObject, message, arg);
			if (body != to.gameObject)
				Engine.SendMessage(body, message, arg);
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
		public bool freezeRotation;
		public RigidbodyConstraints constraints;
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public Vector3 centerOfMass;
		public float mass = 1f;
		public float drag;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }

		public Rigidbody() { Physics.bodies.Add(this); }

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z), ForceMode.Force); }

		/// Changes the velocity at once: a force over the frame's step, an impulse, a velocity change or an acceleration over the step.
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic)
				return;
			float dt = Engine.FixedDeltaTime;
			velocity += mode == ForceMode.Force ? force / mass * dt : mode == ForceMode.Impulse ? force / mass : mode == ForceMode.Acceleration ? force * dt : force;
		}

		public void AddTorque(Vector3 torque) { }
		public void AddTorque(float x, float y, float z) { }
		public void AddRelativeTorque(float x, float y, float z) { }
		public void AddExplosionForce(float force, Vector3 position, float radius) { AddExplosionForce(force, position, radius, 0f); }

		/// Away from the blast point moved down by the upwards modifier; full force at the point, none at the radius (0: no falloff).
		public void AddExplosionForce(float force, Vector3 position, float radius, float upwardsModifier)
		{
			float distance = Vector3.Distance(transform.position, position);
			if (radius > 0f && distance >= radius)
				return;
			AddForce((transform.position - (position + Vector3.down * upwardsModifier)).normalized * force * (radius > 0f ? 1f - distance / radius : 1f));
		}

		public void MovePosition(Vector3 position) { transform.position = position; }
		public void MoveRotation(Quaternion rotation) { transform.rotation = rotation; }
		public void ResetInertiaTensor() { }
	}

	public class PhysicMaterial : Object
	{
		public float dynamicFriction = 0.6f;
		public float staticFriction = 0.6f;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		PhysicMaterial physicMaterial;

		public Collider() { Physics.colliders.Add(this); }

		public PhysicMaterial material {
			get {
				if (physicMaterial == null) physicMaterial = new PhysicMaterial();
				return physicMaterial;
			}
			set { physicMaterial = value; }
		}

		protected virtual Vector3 LocalCenter { get { return Vector3.zero; } }
		protected virtual Vector3 LocalSize { get { return Vector3.one; } }

		/// The world box around the collider's shape: a box's turned corners; a round shape (sphere, capsule, wheel) stays upright.
		public Bounds bounds {
			get {
				Vector3 s = LocalSize, l = transform.lossyScale;
				Bounds b = new Bounds(transform.TransformPoint(LocalCenter), new Vector3(Math.Abs(s.x * l.x), Math.Abs(s.y * l.y), Math.Abs(s.z * l.z)));
				if (this is BoxCollider || this is MeshCollider)
					for (int i = 0; i < 8; i++)
						b.Encapsulate(transform.TransformPoint(LocalCenter + Vector3.Scale(s * 0.5f, new Vector3(i & 1, (i >> 1) & 1, i >> 2) * 2f - Vector3.one)));
				return b;
			}
		}

		/// Where the ray enters the bounds within maxDistance: the slab test, the normal of the face entered.
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Bounds b = bounds;
			float near = 0f, far = maxDistance;
			int face = -1;
			for (int axis = 0; axis < 3; axis++)
			{
				float o = ray.origin[axis], d = ray.direction[axis];
				if (Math.Abs(d) < 1e-9f)
				{
					if (o < b.min[axis] || o > b.max[axis])
						return false;
					continue;
				}
				float t1 = (b.min[axis] - o) / d, t2 = (b.max[axis] - o) / d;
				if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
				if (t1 > near) { near = t1; face = axis; }
				far = Math.Min(far, t2);
				if (near > far)
					return false;
			}
			if (face < 0)
				return false;
			Vector3 normal = Vector3.zero;
			normal[face] = ray.direction[face] > 0f ? -1f : 1f;
			hitInfo.point = ray.origin + ray.direction * near;
			hitInfo.normal = normal;
			hitInfo.distance = near;
			hitInfo.collider = this;
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		protected override Vector3 LocalCenter { get { return center; } }
		protected override Vector3 LocalSize { get { return size; } }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		protected override Vector3 LocalCenter { get { return center; } }
		protected override Vector3 LocalSize { get { return new Vector3(2f * radius, 2f * radius, 2f * radius); } }
	}

	public class MeshCollider : Collider
	{
		public bool convex;
	}

	public class CharacterController : Collider
	{
		public bool isGrounded;
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;
		public float slopeLimit = 45f;
		public float stepOffset = 0.3f;
		public float skinWidth = 0.08f;
		public float minMoveDistance = 0.001f;
		protected override Vector3 LocalCenter { get { return center; } }
		protected override Vector3 LocalSize { get { return new Vector3(2f * radius, Math.Max(height, 2f * radius), 2f * radius); } }

		/// Moves the transform by the motion, stopping at the solid colliders in the way; grounded when stopped below.
		public CollisionFlags Move(Vector3 motion)
		{
			CollisionFlags flags;
			List<Collider> active = Physics.Active();
			transform.position = transform.position + Physics.Sweep(bounds, motion, active.FindAll(c => c.transform.IsChildOf(transform)), active, out flags, out _);
			isGrounded = (flags & CollisionFlags.Below) != 0;
			return flags;
		}
	}

	public struct WheelFrictionCurve
	{
		public float stiffness;
	}

	public class WheelCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float suspensionDistance = 0.3f;
		public WheelFrictionCurve forwardFriction = new WheelFrictionCurve { stiffness = 1f };
		protected override Vector3 LocalCenter { get { return center; } }
		protected override Vector3 LocalSize { get { return new Vector3(2f * radius, 2f * radius, 2f * radius); } }
	}

	public struct JointSpring
	{
		public float spring;
		public float damper;
	}

	public class Joint : Component { }

	public class HingeJoint : Joint
	{
		public JointSpring spring;
	}

	public class CharacterJoint : Joint { }
}
