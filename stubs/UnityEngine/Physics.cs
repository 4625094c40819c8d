// Stand-in for the Unity engine's physics: bodies integrate forces, impulses, gravity and drag; colliders raise the trigger and collision calls on overlap, but for the layer pairs the collision matrix ignores; joints hold bodies together; fixed colliders (no body) push bodies out. No solver beyond that.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }

	public class Rigidbody : Component
	{
		private Vector3 _Force, _Torque;
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public float mass { get; set; } = 1f;
		public float drag { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public bool useGravity { get; set; } = true;
		public bool isKinematic { get; set; }
		public bool freezeRotation { get; set; }
		public RigidbodyConstraints constraints { get; set; }
		public float maxAngularVelocity { get; set; } = 7f;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			switch (mode)
			{
				case ForceMode.Force: _Force += force / mass; break;
				case ForceMode.Acceleration: _Force += force; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				case ForceMode.VelocityChange: velocity += force; break;
			}
		}

		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
		{
			// Torque is divided by mass here, where Unity divides by the body's inertia tensor, so
			// the same torque turns bodies at other rates.
			if (mode == ForceMode.Impulse || mode == ForceMode.VelocityChange) angularVelocity += mode == ForceMode.Impulse ? torque / mass : torque;
			else _Torque += mode == ForceMode.Force ? torque / mass : torque;
		}

		/// <summary>Bodies never sleep here.</summary>
		public bool IsSleeping() { return false; }
		public void WakeUp() { }

		/// <summary>One fixed step: forces and gravity into velocity, drag, then velocity into position and rotation.</summary>
		internal void Integrate(float dt)
		{
			if (isKinematic) { _Force = _Torque = Vector3.zero; return; }
			Vector3 v = velocity + (_Force + (useGravity ? Physics.gravity : Vector3.zero)) * dt;
			v *= Mathf.Clamp01(1f - drag * dt);
			velocity = Freeze(v, RigidbodyConstraints.FreezePositionX, RigidbodyConstraints.FreezePositionY, RigidbodyConstraints.FreezePositionZ);
			Vector3 w = (angularVelocity + _Torque * dt) * Mathf.Clamp01(1f - angularDrag * dt);
			w = Vector3.ClampMagnitude(w, maxAngularVelocity);
			angularVelocity = freezeRotation ? Vector3.zero : Freeze(w, RigidbodyConstraints.FreezeRotationX, RigidbodyConstraints.FreezeRotationY, RigidbodyConstraints.FreezeRotationZ);
			_Force = _Torque = Vector3.zero;
			transform.position += velocity * dt;
			if (angularVelocity.sqrMagnitude > 0f)
				transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
		}

		private Vector3 Freeze(Vector3 v, RigidbodyConstraints fx, RigidbodyConstraints fy, RigidbodyConstraints fz)
		{
			return new Vector3((constraints & fx) != 0 ? 0 : v.x, (constraints & fy) != 0 ? 0 : v.y, (constraints & fz) != 0 ? 0 : v.z);
		}
	}

	/// <summary>
	/// This holds no friction or bounciness, and no contact reads it, unlike Unity's material.
	/// </summary>
	public class PhysicMaterial : Object { }

	/// <summary>A collider is a core (point, segment or box) grown by a radius; overlap is the distance between cores against the radii.</summary>
	public abstract class Collider : Component
	{
		private bool _Enabled = true;
		public bool enabled { get { return _Enabled; } set { _Enabled = value; } }
		public bool isTrigger { get; set; }
		public PhysicMaterial material { get; set; }
		public Rigidbody attachedRigidbody { get { for (var t = transform; t != null; t = t.parent) { var rb = t.GetComponent<Rigidbody>(); if (rb != null) return rb; } return null; } }
		public Bounds bounds { get { var b = new Bounds(CoreClosest(transform.position), Vector3.zero); foreach (var c in Corners()) b.Encapsulate(c); b.extents += Vector3.one * Radius; return b; } }

		protected Collider() { Physics.Register(this); }

		internal abstract float Radius { get; }
		internal abstract Vector3 CoreClosest(Vector3 p);
		internal abstract IEnumerable<Vector3> Corners();
		internal Vector3 Center { get { return CoreClosest(transform.position); } }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		internal override float Radius { get { var s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z))); } }
		internal override Vector3 CoreClosest(Vector3 p) { return transform.TransformPoint(center); }
		internal override IEnumerable<Vector3> Corners() { yield return transform.TransformPoint(center); }
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		public int direction { get; set; } = 1;
		internal override float Radius { get { var s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s[(direction + 1) % 3]), Mathf.Abs(s[(direction + 2) % 3])); } }

		private void Segment(out Vector3 a, out Vector3 b)
		{
			Vector3 axis = Vector3.zero;
			axis[direction] = 1f;
			float half = Mathf.Max(0f, height * 0.5f - radius);
			a = transform.TransformPoint(center + axis * half);
			b = transform.TransformPoint(center - axis * half);
		}

		internal override Vector3 CoreClosest(Vector3 p)
		{
			Segment(out var a, out var b);
			Vector3 ab = b - a;
			float t = ab.sqrMagnitude < 1e-9f ? 0f : Mathf.Clamp01(Vector3.Dot(p - a, ab) / ab.sqrMagnitude);
			return a + ab * t;
		}

		internal override IEnumerable<Vector3> Corners() { Segment(out var a, out var b); yield return a; yield return b; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		internal override float Radius { get { return 0f; } }

		internal override Vector3 CoreClosest(Vector3 p)
		{
			Vector3 local = transform.InverseTransformPoint(p) - center, h = size * 0.5f;
			local = new Vector3(Mathf.Clamp(local.x, -h.x, h.x), Mathf.Clamp(local.y, -h.y, h.y), Mathf.Clamp(local.z, -h.z, h.z));
			return transform.TransformPoint(local + center);
		}

		internal override IEnumerable<Vector3> Corners()
		{
			Vector3 h = size * 0.5f;
			for (int i = 0; i < 8; i++)
				yield return transform.TransformPoint(center + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z));
		}
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
		public Collider thisCollider, otherCollider;
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider.transform; } }
		public Vector3 relativeVelocity { get; internal set; }
		public ContactPoint[] contacts { get; internal set; }
	}

	public struct Ray
	{
		private Vector3 _Direction;
		public Vector3 origin;
		public Vector3 direction { get { return _Direction; } set { _Direction = value.normalized; } }
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; _Direction = direction.normalized; }
		public Vector3 GetPoint(float distance) { return origin + _Direction * distance; }
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
	}

	/// <summary>
	/// Only connectedBody exists here: Unity's anchors, axes, limits and break forces are absent,
	/// and the rest pose is whatever the two bodies hold at the first physics step.
	/// </summary>
	public class Joint : Component
	{
		public Rigidbody connectedBody { get; set; }
		internal Vector3? RestOffset;
		internal Quaternion RestRotation;
	}

	/// <summary>
	/// This is held rigid like every Joint here, without the swing and twist of Unity's
	/// CharacterJoint.
	/// </summary>
	public class CharacterJoint : Joint { }

	public static class Physics
	{
		private static readonly List<Collider> _Colliders = new List<Collider>();
		private static Dictionary<(Collider, Collider), bool> _Touching = new Dictionary<(Collider, Collider), bool>();
		/// <summary>The layer collision matrix: the pairs of layers (lower first) whose colliders never touch.</summary>
		private static readonly HashSet<(int, int)> _IgnoredLayers = new HashSet<(int, int)>();

		public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
		public const int DefaultRaycastLayers = -5;
		public const int AllLayers = -1;

		internal static void Register(Collider c) { _Colliders.Add(c); }
		internal static void Unregister(Collider c) { _Colliders.Remove(c); }

		private static bool IsLive(Collider c) { return c != null && c.gameObject != null && !c.gameObject.IsPrefab && c.enabled && c.gameObject.activeInHierarchy; }

		private static IEnumerable<Collider> LiveColliders(int layerMask)
		{
			return _Colliders.Where(c => IsLive(c) && (layerMask & (1 << c.gameObject.layer)) != 0).ToList();
		}

		/// <summary>Alternating closest points between two convex cores; the distance between them less both radii.</summary>
		internal static float Separation(Collider a, Collider b, out Vector3 pa, out Vector3 pb)
		{
			pa = a.Center;
			pb = b.CoreClosest(pa);
			for (int i = 0; i < 12; i++)
			{
				pa = a.CoreClosest(pb);
				pb = b.CoreClosest(pa);
			}
			return (pa - pb).magnitude - a.Radius - b.Radius;
		}

		internal static void Step(float dt)
		{
			foreach (var rb in Object.FindObjectsOfType<Rigidbody>()) rb.Integrate(dt);
			var joints = Object.FindObjectsOfType<Joint>();
			foreach (var joint in joints) HoldJoint(joint);
			DetectContacts(joints);
		}

		private static void HoldJoint(Joint joint)
		{
			var own = joint.GetComponent<Rigidbody>();
			if (joint.connectedBody == null || own == null) return;
			Vector3 offset = joint.connectedBody.transform.position - joint.transform.position;
			if (!joint.RestOffset.HasValue)
			{
				joint.RestOffset = Quaternion.Inverse(joint.transform.rotation) * offset;
				joint.RestRotation = Quaternion.Inverse(joint.transform.rotation) * joint.connectedBody.transform.rotation;
			}
			Vector3 target = joint.transform.position + joint.transform.rotation * joint.RestOffset.Value;
			if (!joint.connectedBody.isKinematic)
			{
				// The connected body moves and turns with its owner, as one piece.
				joint.connectedBody.transform.position = target;
				joint.connectedBody.transform.rotation = joint.transform.rotation * joint.RestRotation;
				joint.connectedBody.velocity = own.velocity;
				joint.connectedBody.angularVelocity = own.angularVelocity;
			}
			else if (!own.isKinematic) joint.transform.position = joint.connectedBody.transform.position - joint.transform.rotation * joint.RestOffset.Value;
		}

		private static void DetectContacts(Joint[] joints)
		{
			var live = LiveColliders(AllLayers).ToList();
			var now = new Dictionary<(Collider, Collider), bool>();
			for (int i = 0; i < live.Count; i++)
				for (int j = i + 1; j < live.Count; j++)
				{
					Collider a = live[i], b = live[j];
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if (ra == null && rb == null) continue;
					if (ra == rb) continue;
					if (_IgnoredLayers.Contains(LayerPair(a.gameObject.layer, b.gameObject.layer))) continue;
					if (Separation(a, b, out var pa, out var pb) > 0f) continue;
					now[(a, b)] = a.isTrigger || b.isTrigger;
					bool was = _Touching.ContainsKey((a, b));
					// As in Unity, the contact is resolved before the calls, which still get the velocities of the impact.
					Vector3 va = ra != null ? ra.velocity : Vector3.zero, vb = rb != null ? rb.velocity : Vector3.zero;
					if (!a.isTrigger && !b.isTrigger && (ra == null || rb == null)) PushOut(joints, ra ?? rb, ra == null ? b : a, ra == null ? a : b);
					// Collision calls also come here for two kinematic bodies, or for a kinematic
					// body against a fixed collider, and Unity raises no collision calls for those
					// pairs.
					Raise(a, b, pa, pb, was ? "Stay" : "Enter", va, vb);
				}
			foreach (var pair in _Touching.Keys.Where(k => !now.ContainsKey(k)).ToList())
				if (pair.Item1 != null && pair.Item2 != null) Raise(pair.Item1, pair.Item2, pair.Item1.Center, pair.Item2.Center, "Exit", Velocity(pair.Item1), Velocity(pair.Item2));
			_Touching = now;
		}

		/// <summary>
		/// Fixed colliders (no body) stop bodies: the moving collider's body (or the body leading it through joints) is
		/// moved out of the fixed one and loses its speed into it.
		/// </summary>
		private static void PushOut(Joint[] joints, Rigidbody body, Collider moving, Collider fixedCollider)
		{
			for (Joint lead; (lead = joints.FirstOrDefault(j => j.connectedBody == body && j.GetComponent<Rigidbody>() != null)) != null;)
				body = lead.GetComponent<Rigidbody>();
			if (body.isKinematic) return;
			// When the cores themselves overlap, Separation returns close to minus the two radii,
			// so depth never exceeds their sum. A body whose box sinks into a fixed box is moved
			// by almost nothing and only loses its speed into it, where Unity pushes it fully out.
			float depth = -Separation(moving, fixedCollider, out var pm, out var pf);
			Vector3 normal = (pm - pf).sqrMagnitude > 1e-8f ? (pm - pf).normalized : (moving.transform.position - fixedCollider.transform.position).normalized;
			body.transform.position += normal * depth;
			float into = Vector3.Dot(body.velocity, normal);
			if (into < 0f) body.velocity -= normal * into;
		}

		private static Vector3 Velocity(Collider c) { return c.attachedRigidbody != null ? c.attachedRigidbody.velocity : Vector3.zero; }

		private static void Raise(Collider a, Collider b, Vector3 pa, Vector3 pb, string phase, Vector3 va, Vector3 vb)
		{
			if (a.isTrigger || b.isTrigger)
			{
				Notify(a, "OnTrigger" + phase, b);
				Notify(b, "OnTrigger" + phase, a);
				return;
			}
			Vector3 normal = (pa - pb).sqrMagnitude > 1e-8f ? (pa - pb).normalized : (a.transform.position - b.transform.position).normalized;
			Vector3 point = (pa + pb) * 0.5f;
			Notify(a, "OnCollision" + phase, new Collision { collider = b, relativeVelocity = va - vb, contacts = new[] { new ContactPoint { point = point, normal = normal, thisCollider = a, otherCollider = b } } });
			Notify(b, "OnCollision" + phase, new Collision { collider = a, relativeVelocity = vb - va, contacts = new[] { new ContactPoint { point = point, normal = -normal, thisCollider = b, otherCollider = a } } });
		}

		/// <summary>The collider's object hears it, and so does the body's object when the body sits higher up.</summary>
		private static void Notify(Collider c, string message, object arg)
		{
			if (!IsLive(c)) return;
			c.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
			var rb = c.attachedRigidbody;
			if (rb != null && rb.gameObject != c.gameObject) rb.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
		{
			return LiveColliders(layerMask).Where(c => (c.CoreClosest(position) - position).magnitude <= radius + c.Radius).ToArray();
		}

		/// <summary>Marches along the ray in small steps until the swept sphere touches the collider.</summary>
		private static bool SphereCastCollider(Collider c, Ray ray, float radius, float maxDistance, out RaycastHit hit)
		{
			hit = new RaycastHit();
			// An infinite ray stops at 1000 units, and every march ends after 4000 steps, which a
			// ray running close along a collider can use up early. Colliders beyond either limit
			// are missed, while Unity's casts have no such cutoff.
			float limit = float.IsInfinity(maxDistance) ? 1000f : maxDistance;
			float d = 0f;
			for (int i = 0; i < 4000 && d <= limit; i++)
			{
				Vector3 p = ray.GetPoint(d);
				Vector3 core = c.CoreClosest(p);
				float gap = (p - core).magnitude - c.Radius - radius;
				// A ray or sphere that starts inside a collider hits it at distance 0, while
				// Unity's Raycast and SphereCast skip colliders that hold the origin or overlap
				// the starting sphere.
				if (gap <= 1e-3f)
				{
					Vector3 n = (p - core).sqrMagnitude > 1e-8f ? (p - core).normalized : -ray.direction;
					hit = new RaycastHit { point = p - n * radius, normal = n, distance = d, collider = c };
					return true;
				}
				// A hit is reported once the gap is 1e-3 or less, so the point and distance can
				// fall up to about 1e-3 before the surface, where Unity's are exact.
				d += Mathf.Max(gap, 1e-3f);
			}
			return false;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Raycast(new Ray(origin, direction), out _, maxDistance, layerMask);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return SphereCast(ray, 0f, out hitInfo, maxDistance, layerMask);
		}

		public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = new RaycastHit();
			bool any = false;
			foreach (var c in LiveColliders(layerMask))
				if (!c.isTrigger && SphereCastCollider(c, ray, radius, maxDistance, out var h) && (!any || h.distance < hitInfo.distance))
				{
					hitInfo = h;
					any = true;
				}
			return any;
		}

		public static void IgnoreLayerCollision(int a, int b, bool ignore = true)
		{
			if (ignore) _IgnoredLayers.Add(LayerPair(a, b));
			else _IgnoredLayers.Remove(LayerPair(a, b));
		}

		private static (int, int) LayerPair(int a, int b) { return a < b ? (a, b) : (b, a); }
	}
}
