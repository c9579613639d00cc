// Stand-in for the Unity engine's physics: colliders and bodies hold their values; nothing is simulated.
// Rays hit the collider of the object the host points at (Engine.Pointed).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Hits depend only on the object the host points at: a ray's direction, length and layer mask
	/// never change the result, unlike Unity, which tests the ray against collider shapes, and
	/// RaycastAll gives at most one hit.
	/// </summary>
	public enum PhysicMaterialCombine { Average = 0, Minimum = 2, Multiply = 1, Maximum = 3 }
	public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

	public class PhysicMaterial : Object
	{
		public float bounciness, dynamicFriction = 0.6f, staticFriction = 0.6f;
		public float dynamicFriction2, staticFriction2;
		public Vector3 frictionDirection2;
		public PhysicMaterialCombine frictionCombine, bounceCombine;
		public PhysicMaterial() { }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		public PhysicMaterial material { get; set; }
		/// Only this collider: hit when the host points at its object.
		public bool Raycast(Ray r, out RaycastHit hit, float dist)
		{
			bool h = enabled && Engine.Pointed == gameObject;
			// The point is the object's position and the normal is always up; Unity gives the
			// surface point and its normal.
			hit = h ? new RaycastHit { collider = this, point = transform.position, normal = Vector3.up, distance = Vector3.Distance(r.origin, transform.position) } : default;
			return h;
		}
	}
	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
	}

	/// A body: holds velocity and the forces it was given (recorded, not integrated).
	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
		public bool detectCollisions { get; set; } = true;
		public float drag, maxAngularVelocity = 7, sleepVelocity, sleepAngularVelocity;
		public RigidbodyInterpolation interpolation { get; set; }
		public Vector3 inertiaTensor { get; set; } = Vector3.one;
		public Quaternion inertiaTensorRotation { get; set; } = Quaternion.identity;
		public bool useConeFriction { get; set; }
		public void SetDensity(float d) { }
		[NonSerialized] bool sleeping;
		[NonSerialized] public List<(Vector3 force, ForceMode mode)> forces = new List<(Vector3, ForceMode)>();
		public void AddForce(Vector3 f) => AddForce(f, ForceMode.Force);
		public void AddForce(Vector3 f, ForceMode m) { forces.Add((f, m)); sleeping = false; }
		public void AddTorque(Vector3 t) { }
		public void Sleep() => sleeping = true;
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public float distance { get; internal set; }
		public Transform transform => collider?.transform;
	}
	public struct ContactPoint
	{
		public Vector3 point;
		public Collider otherCollider;
	}
	public class Collision
	{
		public Collider collider { get; internal set; }
		public ContactPoint[] contacts { get; internal set; } = new ContactPoint[0];
		public Collision(Collider c) { collider = c; contacts = new[] { new ContactPoint { point = c.transform.position, otherCollider = c } }; }
	}

	public static class Physics
	{
		public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
		public static float bounceThreshold = 2, sleepVelocity = 0.15f, sleepAngularVelocity = 0.14f, maxAngularVelocity = 7, minPenetrationForPenalty = 0.01f;
		public static int solverIterationCount { get; set; } = 6;
		public static void IgnoreCollision(Collider a, Collider b, bool ignore = true) { }
		static Collider Target() { var g = Engine.Pointed; return g != null && g.activeInHierarchy ? g.GetComponent<Collider>() : null; }
		static RaycastHit Hit(Collider c, Vector3 origin) { var p = c.transform.position; return new RaycastHit { collider = c, point = p, normal = Vector3.up, distance = Vector3.Distance(origin, p) }; }
		public static bool Raycast(Ray r, out RaycastHit hit, float dist) => Raycast(r.origin, r.direction, out hit, dist);
		public static bool Raycast(Vector3 o, Vector3 d, out RaycastHit hit, float dist = float.PositiveInfinity, int mask = -1)
		{
			var c = Target(); hit = c == null ? default : Hit(c, o); return c != null;
		}
		public static RaycastHit[] RaycastAll(Vector3 o, Vector3 d, float dist = float.PositiveInfinity, int mask = -1)
		{
			var c = Target(); return c == null ? new RaycastHit[0] : new[] { Hit(c, o) };
		}
	}
}
