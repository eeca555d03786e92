// Stand-in of the Unity engine's physics (UnityEngine 4.x): box, sphere and capsule colliders,
// Physics.Raycast to the nearest hit, rigidbodies moved by AddForce, triggers that call
// OnTriggerEnter, and NavMeshAgent moving straight towards its destination.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
	}

	public abstract class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;

		/// <summary>Where a world ray meets the shape, in world units along a unit direction; a ray that starts inside misses, as in the engine.</summary>
		internal bool Intersect(Vector3 origin, Vector3 direction, out float t)
		{
			Vector3 s = transform.lossyScale, d = Quaternion.Inverse(transform.rotation) * direction;
			Vector3 o = transform.InverseTransformPoint(origin) - center;
			t = 0;
			return !Inside(o) && Hit(o, new Vector3(d.x / s.x, d.y / s.y, d.z / s.z), out t) && t >= 0;
		}

		internal bool Contains(Vector3 point) => Inside(transform.InverseTransformPoint(point) - center);
		protected abstract bool Inside(Vector3 p);
		protected abstract bool Hit(Vector3 o, Vector3 d, out float t);

		protected static bool HitSphere(Vector3 o, Vector3 d, Vector3 c, float r, out float t)
		{
			Vector3 oc = o - c;
			float a = Vector3.Dot(d, d), b = 2 * Vector3.Dot(oc, d), disc = b * b - 4 * a * (Vector3.Dot(oc, oc) - r * r);
			t = disc < 0 ? -1 : (-b - Mathf.Sqrt(disc)) / (2 * a);
			return t >= 0;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		protected override bool Inside(Vector3 p) => Math.Abs(p.x) <= size.x / 2 && Math.Abs(p.y) <= size.y / 2 && Math.Abs(p.z) <= size.z / 2;
		protected override bool Hit(Vector3 o, Vector3 d, out float t)
		{
			float near = float.MinValue, far = float.MaxValue;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { size.x / 2, size.y / 2, size.z / 2 };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(ds[i]) < 1e-9f) { if (Math.Abs(os[i]) > hs[i]) { t = -1; return false; } continue; }
				float t1 = (-hs[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			t = near;
			return near <= far && near >= 0;
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		protected override bool Inside(Vector3 p) => p.magnitude <= radius;
		protected override bool Hit(Vector3 o, Vector3 d, out float t) => HitSphere(o, d, Vector3.zero, radius, out t);
	}

	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f, height = 2f;
		/// <summary>The axis: 0 X, 1 Y, 2 Z.</summary>
		public int direction = 1;

		Vector3 Axis => direction == 0 ? Vector3.right : direction == 2 ? Vector3.forward : Vector3.up;
		float Half => Math.Max(0, height / 2 - radius);

		protected override bool Inside(Vector3 p)
		{
			float along = Mathf.Clamp(Vector3.Dot(p, Axis), -Half, Half);
			return (p - Axis * along).magnitude <= radius;
		}

		protected override bool Hit(Vector3 o, Vector3 d, out float t)
		{
			Vector3 axis = Axis;
			Vector3 op = o - axis * Vector3.Dot(o, axis), dp = d - axis * Vector3.Dot(d, axis);
			t = float.MaxValue;
			if (HitSphere(op, dp, Vector3.zero, radius, out float side) && Math.Abs(Vector3.Dot(o + d * side, axis)) <= Half) t = side;
			if (HitSphere(o, d, axis * Half, radius, out float top)) t = Math.Min(t, top);
			if (HitSphere(o, d, axis * -Half, radius, out float bottom)) t = Math.Min(t, bottom);
			return t != float.MaxValue;
		}
	}

	public static class Physics
	{
		/// <summary>The engine's fixed physics step, over which AddForce acts.</summary>
		internal const float fixedDeltaTime = 0.02f;

		internal static IEnumerable<T> LiveComponents<T>(IEnumerable<GameObject> gos) =>
			gos.Where(g => g.Live).SelectMany(g => g.components.OfType<T>()).ToArray();

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			Vector3 dir = direction.normalized;
			hitInfo = new RaycastHit();
			float best = distance;
			foreach (Collider c in LiveComponents<Collider>(Engine.objects))
				if (c.enabled && !c.destroyed && c.Intersect(origin, dir, out float t) && t <= best)
				{
					best = t;
					hitInfo = new RaycastHit { collider = c, point = origin + dir * t, distance = t };
				}
			return hitInfo.collider != null;
		}

		internal static void Step(GameObject[] frame, float dt)
		{
			Collider[] triggers = LiveComponents<Collider>(frame).Where(c => c.isTrigger && c.enabled).ToArray();
			foreach (Rigidbody body in LiveComponents<Rigidbody>(frame))
			{
				if (body.destroyed || !body.gameObject.Live) continue;
				// Velocity changes only through AddForce here. There is no gravity, drag or
				// collision response with solid colliders, unlike the engine's Rigidbody, which
				// falls under gravity by default.
				Vector3 from = body.transform.position, to = from + body.velocity * dt;
				body.transform.position = to;
				Collider own = body.GetComponent<Collider>();
				if (own == null) continue;
				foreach (Collider trigger in triggers)
				{
					if (trigger.gameObject == body.gameObject || trigger.destroyed || body.destroyed) continue;
					// Only the body's position point is tested against the trigger, not its
					// collider's volume as in the engine.
					bool inside = trigger.Contains(to);
					bool crossed = inside || (to - from).magnitude > 0 && trigger.Intersect(from, (to - from).normalized, out float t) && t <= (to - from).magnitude;
					// Only the trigger's object gets OnTriggerEnter, and no exit or stay messages
					// are sent; the engine sends trigger messages to both objects.
					if (crossed && !body.inside.Contains(trigger)) Engine.Send(trigger.gameObject, "OnTriggerEnter", own);
					if (inside) body.inside.Add(trigger); else body.inside.Remove(trigger);
				}
			}
			foreach (NavMeshAgent agent in LiveComponents<NavMeshAgent>(frame))
				if (agent.enabled && agent.hasPath)
					agent.transform.position = Vector3.MoveTowards(agent.transform.position, agent.destination, agent.speed * dt);
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		internal HashSet<Collider> inside = new HashSet<Collider>();
		/// <summary>A force over one fixed step, as ForceMode.Force.</summary>
		public void AddForce(Vector3 force) => velocity += force / mass * Physics.fixedDeltaTime;
		internal override void Cloned() => inside = new HashSet<Collider>();
	}

	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		Vector3 target;
		public bool hasPath { get; private set; }
		public Vector3 destination { get => target; set { target = value; hasPath = true; } }
	}
}
