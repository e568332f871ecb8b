// Engine stand-in: physics without dynamics. Colliders are axis-aligned boxes, raycasts find the
// nearest one, overlaps send trigger and collision messages; things move only when code moves them.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;
		public Vector3 size = Vector3.one;

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (var t = transform; t != null; t = t.parent)
					if (t.GetComponent<Rigidbody>() is Rigidbody r) return r;
				return null;
			}
		}

		internal bool Solid { get { return enabled && Half.x * Half.y * Half.z > 0; } }
		internal Vector3 Center { get { return transform.TransformPoint(center); } }
		internal Vector3 Half
		{
			get
			{
				var s = Vector3.Scale(size, transform.lossyScale) * 0.5f;
				return new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
			}
		}
	}

	public class BoxCollider : Collider { }

	public class Rigidbody : Component
	{
		public float mass = 1;
		public Vector3 velocity;
		public Vector3 centerOfMass;
		// Sums of the forces and torques the scripts add, for the host to read.
		public Vector3 forceSum, torqueSum;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		// A force off the centre of mass also turns the body about it.
		public void AddForceAtPosition(Vector3 force, Vector3 position)
		{
			forceSum += force;
			torqueSum += Vector3.Cross(position - transform.TransformPoint(centerOfMass), force);
		}
		public void AddTorque(Vector3 torque) { torqueSum += torque; }
	}

	public struct JointSpring { public float spring, damper, targetPosition; }

	public struct WheelFrictionCurve { public float extremumValue, asymptoteValue; }

	public struct WheelHit
	{
		public Vector3 point;
		public float force, sidewaysSlip;
		public Collider collider;
	}

	// Plain values; the host sets rpm where a physics engine would.
	public class WheelCollider : Collider
	{
		public float radius = 0.5f;
		public float suspensionDistance = 0.3f;
		public JointSpring suspensionSpring;
		public WheelFrictionCurve forwardFriction, sidewaysFriction;
		public float motorTorque, brakeTorque, steerAngle, rpm;

		public WheelCollider() { size = Vector3.zero; }

		public bool isGrounded { get { return GetGroundHit(out _); } }

		/// <summary>
		/// Here hit.force is the body's mass times 9.81 split evenly over every WheelCollider under
		/// it (1 with no body), and sidewaysSlip stays 0, whereas Unity reports the suspension's
		/// own contact force and slip.
		/// </summary>
		public bool GetGroundHit(out WheelHit hit)
		{
			hit = new WheelHit();
			var body = attachedRigidbody;
			if (!Physics.Cast(transform.position, -transform.up, radius + suspensionDistance, body, out var ray)) return false;
			int wheels = body == null ? 1 : body.GetComponentsInChildren<WheelCollider>().Length;
			hit.point = ray.point;
			hit.collider = ray.collider;
			hit.force = (body == null ? 1 : body.mass) * 9.81f / wheels;
			return true;
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public struct ContactPoint { }

	public class Collision
	{
		/// <summary>
		/// Collision carries only the other collider, without the contacts and relative velocity
		/// Unity fills in.
		/// </summary>
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public static class Physics
	{
		static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void Clear() { ignored.Clear(); touching.Clear(); }

		public static void IgnoreCollision(Collider a, Collider b, bool ignore = true)
		{
			if (ignore) { ignored.Add((a, b)); ignored.Add((b, a)); } else { ignored.Remove((a, b)); ignored.Remove((b, a)); }
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance = Mathf.Infinity) { return Cast(origin, direction, distance, null, out hit); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance = Mathf.Infinity) { return Cast(ray.origin, ray.direction, distance, null, out hit); }

		// The nearest enabled collider of an active object along the ray (one the ray starts inside is
		// passed over), leaving out the colliders of one body.
		internal static bool Cast(Vector3 origin, Vector3 direction, float distance, Rigidbody except, out RaycastHit hit)
		{
			hit = new RaycastHit();
			direction = direction.normalized;
			float best = distance;
			bool found = false;
			foreach (var c in Colliders())
			{
				if (except != null && c.attachedRigidbody == except) continue;
				if (Slab(origin, direction, c.Center, c.Half, out float t) && t <= best)
				{
					best = t; found = true;
					hit.collider = c; hit.distance = t; hit.point = origin + direction * t;
				}
			}
			return found;
		}

		static IEnumerable<Collider> Colliders()
		{
			return Engine.Live().SelectMany(g => g.GetComponents<Collider>()).Where(c => c.Solid);
		}

		static bool Slab(Vector3 o, Vector3 d, Vector3 c, Vector3 h, out float t)
		{
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			float[] os = { o.x - c.x, o.y - c.y, o.z - c.z }, ds = { d.x, d.y, d.z }, hs = { h.x, h.y, h.z };
			t = 0;
			bool inside = true;
			for (int i = 0; i < 3; i++)
			{
				if (Mathf.Abs(os[i]) >= hs[i]) inside = false;
				if (ds[i] == 0) { if (Mathf.Abs(os[i]) > hs[i]) return false; continue; }
				float a = (-hs[i] - os[i]) / ds[i], b = (hs[i] - os[i]) / ds[i];
				near = Mathf.Max(near, Mathf.Min(a, b));
				far = Mathf.Min(far, Mathf.Max(a, b));
			}
			if (inside || near > far || far < 0) return false;
			t = Mathf.Max(near, 0);
			return true;
		}

		// After each fixed step: pairs where one side has a Rigidbody get OnTriggerEnter/Exit or
		// OnCollisionEnter, on both objects and the Rigidbody's, when their overlap starts and ends.
		internal static void ContactStep()
		{
			// Only the Enter messages and OnTriggerExit are sent here, whereas Unity also sends
			// OnCollisionStay, OnTriggerStay and OnCollisionExit.
			var all = Colliders().Select(c => (c, body: c.attachedRigidbody, center: c.Center, half: c.Half)).ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					var (a, ra, ca, ha) = all[i];
					var (b, rb, cb, hb) = all[j];
					if ((ra == null && rb == null) || ra == rb || ignored.Contains((a, b))) continue;
					Vector3 d = ca - cb, h = ha + hb;
					if (Mathf.Abs(d.x) >= h.x || Mathf.Abs(d.y) >= h.y || Mathf.Abs(d.z) >= h.z) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					if (a.isTrigger || b.isTrigger) { Send(a, b, "OnTriggerEnter", b); Send(b, a, "OnTriggerEnter", a); }
					else { Send(a, b, "OnCollisionEnter", new Collision { collider = b }); Send(b, a, "OnCollisionEnter", new Collision { collider = a }); }
				}
			foreach (var (a, b) in touching.Where(p => !now.Contains(p)).ToList())
				if ((a.isTrigger || b.isTrigger) && a && b) { Send(a, b, "OnTriggerExit", b); Send(b, a, "OnTriggerExit", a); }
			touching.Clear();
			touching.UnionWith(now);
		}

		static void Send(Collider self, Collider other, string message, object arg)
		{
			self.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
			var body = self.attachedRigidbody;
			if (body != null && body.gameObject != self.gameObject) body.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}
	}
}
