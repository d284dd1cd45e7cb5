// Stand-in for the Unity engine: plain physics (rigidbodies, box colliders, triggers, raycasts, mouse events, camera mapping).
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point, normal;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1, drag, angularDrag = 0.05f, maxAngularVelocity = 7;
		public bool isKinematic, useGravity = true, detectCollisions = true;
		Vector3 dv, dw;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		Vector3 Change(Vector3 f, ForceMode m)
		{
			if (m == ForceMode.Force || m == ForceMode.Impulse) f /= mass;
			return m == ForceMode.Force || m == ForceMode.Acceleration ? f * Time.fixedDeltaTime : f;
		}
		public void AddForce(Vector3 f, ForceMode m = ForceMode.Force) { dv += Change(f, m); }
		public void AddForce(float x, float y, float z, ForceMode m = ForceMode.Force) { AddForce(new Vector3(x, y, z), m); }
		public void AddTorque(Vector3 t, ForceMode m = ForceMode.Force) { dw += Change(t, m); }
		Vector3? rest;
		/// <summary>Stops it; it stays asleep (no gravity) until pushed, given speed or moved.</summary>
		public void Sleep() { velocity = angularVelocity = dv = dw = Vector3.zero; rest = transform.position; }
		internal void Step(float dt)
		{
			if (rest == transform.position && dv == Vector3.zero && dw == Vector3.zero && velocity == Vector3.zero) return;
			rest = null;
			if (!isKinematic)
			{
				velocity = (velocity + dv + (useGravity ? Physics.gravity * dt : Vector3.zero)) * Mathf.Clamp01(1 - drag * dt);
				angularVelocity = Vector3.ClampMagnitude((angularVelocity + dw) * Mathf.Clamp01(1 - angularDrag * dt), maxAngularVelocity);
				transform.position += velocity * dt;
				float a = angularVelocity.magnitude * Mathf.Rad2Deg * dt;
				if (a > 0) transform.rotation = Quaternion.AngleAxis(a, angularVelocity.normalized) * transform.rotation;
			}
			dv = dw = Vector3.zero;
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float drag, gravityScale = 1;
		public bool isKinematic;
		internal void Step(float dt)
		{
			if (!isKinematic) velocity = (velocity + new Vector2(0, -9.81f) * gravityScale * dt) * Mathf.Clamp01(1 - drag * dt);
			transform.position += (Vector3)(velocity * dt);
		}
	}

	internal interface IShape { Bounds Box { get; } bool Trigger { get; } bool On { get; } }

	public abstract class Collider : Behaviour, IShape
	{
		public bool isTrigger;
		internal abstract Vector3 Center { get; }
		internal abstract Vector3 Size { get; }
		public Bounds bounds { get { return Physics.Box(transform, Center, Size); } }
		Bounds IShape.Box { get { return bounds; } }
		bool IShape.Trigger { get { return isTrigger; } }
		bool IShape.On { get { var rb = GetComponentInParent<Rigidbody>(); return enabled && (rb == null || rb.detectCollisions); } }
	}
	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		internal override Vector3 Center { get { return center; } }
		internal override Vector3 Size { get { return size; } }
	}
	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal override Vector3 Center { get { return center; } }
		/// <summary>
		/// A sphere is handled as a box whose side is twice the radius, for overlaps and raycasts
		/// alike, unlike Unity, which tests the sphere itself.
		/// </summary>
		internal override Vector3 Size { get { return Vector3.one * radius * 2; } }
	}

	public abstract class Collider2D : Behaviour, IShape
	{
		public bool isTrigger;
		public Vector2 offset;
		internal abstract Vector2 Size { get; }
		public Bounds bounds { get { return Physics.Box(transform, offset, Size); } }
		Bounds IShape.Box { get { return bounds; } }
		bool IShape.Trigger { get { return isTrigger; } }
		bool IShape.On { get { return enabled; } }
	}
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		internal override Vector2 Size { get { return size; } }
	}
	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<(IShape, IShape)> touching = new HashSet<(IShape, IShape)>();
		static IShape hover;

#pragma warning disable CA2255
		[ModuleInitializer]
		internal static void Hook() { Engine.FixedStep += Step; Engine.PreUpdate += Mouse; }

		/// <summary>
		/// The size is scaled but not rotated, so a rotated collider keeps its unrotated extent; in
		/// Unity, bounds enclose the rotated shape and contact tests use the shape itself.
		/// </summary>
		internal static Bounds Box(Transform t, Vector3 c, Vector3 s)
		{
			var l = t.lossyScale;
			return new Bounds(t.TransformPoint(c), new Vector3(Mathf.Abs(s.x * l.x), Mathf.Abs(s.y * l.y), Mathf.Abs(s.z * l.z)));
		}

		static List<IShape> Shapes()
		{
			return Engine.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<IShape>().Where(s => !((Component)s).destroyed && s.On).ToList();
		}

		static void Step()
		{
			float dt = Time.fixedDeltaTime;
			foreach (var g in Engine.SceneObjects().Where(g => g.activeInHierarchy).ToList())
			{
				foreach (var r in g.GetComponents<Rigidbody>()) r.Step(dt);
				foreach (var r in g.GetComponents<Rigidbody2D>()) r.Step(dt);
			}
			var s = Shapes();
			var now = new HashSet<(IShape, IShape)>();
			for (int i = 0; i < s.Count; i++)
				for (int j = i + 1; j < s.Count; j++)
				{
					IShape a = s[i], b = s[j];
					// Only pairs with a trigger are found, and neither needs a Rigidbody: solid
					// colliders never block each other and no OnCollision messages are sent,
					// unlike Unity, which needs a Rigidbody on one side for trigger messages.
					if ((a.Trigger || b.Trigger) && a is Collider2D == b is Collider2D && ((Component)a).gameObject != ((Component)b).gameObject && Overlap(a.Box, b.Box, a is Collider2D))
						now.Add(RuntimeHelpers.GetHashCode(a) < RuntimeHelpers.GetHashCode(b) ? (a, b) : (b, a));
				}
			foreach (var p in now) Tell(p, touching.Contains(p) ? "Stay" : "Enter");
			foreach (var p in touching) if (!now.Contains(p)) Tell(p, "Exit");
			touching = now;
		}

		static bool Overlap(Bounds a, Bounds b, bool flat)
		{
			return a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y && (flat || a.min.z <= b.max.z && b.min.z <= a.max.z);
		}

		static void Tell((IShape a, IShape b) p, string kind)
		{
			string m = "OnTrigger" + kind + (p.a is Collider2D ? "2D" : "");
			Component a = (Component)p.a, b = (Component)p.b;
			// As Unity's 2D physics, an exit is also sent when the other 2D collider is destroyed.
			if (a != null && b != null || m == "OnTriggerExit2D")
			{
				if (a != null && a.gameObject.activeInHierarchy) a.gameObject.SendMessage(m, b, SendMessageOptions.DontRequireReceiver);
				if (b != null && b.gameObject.activeInHierarchy) b.gameObject.SendMessage(m, a, SendMessageOptions.DontRequireReceiver);
			}
		}

		static void Mouse()
		{
			IShape hit = null;
			var cam = Camera.main;
			if (cam != null)
			{
				var p = cam.ScreenToWorldPoint(Input.mousePosition);
				float best = float.MaxValue, z = cam.transform.position.z;
				foreach (var s in Shapes())
				{
					var b = s.Box;
					if (p.x >= b.min.x && p.x <= b.max.x && p.y >= b.min.y && p.y <= b.max.y && b.max.z >= z && b.min.z < best) { best = b.min.z; hit = s; }
				}
			}
			if (hit != hover)
			{
				if (hover is Component h && h != null) h.SendMessage("OnMouseExit", SendMessageOptions.DontRequireReceiver);
				if (hit != null) ((Component)hit).SendMessage("OnMouseEnter", SendMessageOptions.DontRequireReceiver);
				hover = hit;
			}
			if (hit is Component c && c != null) c.SendMessage("OnMouseOver", SendMessageOptions.DontRequireReceiver);
		}

		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = float.PositiveInfinity)
		{
			hit = default(RaycastHit);
			float best = maxDistance;
			foreach (var c in Shapes().OfType<Collider>())
			{
				var b = c.bounds;
				float t0 = 0, t1 = float.MaxValue;
				Vector3 n = Vector3.zero;
				bool miss = false;
				for (int i = 0; i < 3 && !miss; i++)
				{
					float o = ray.origin[i], d = ray.direction[i];
					if (Mathf.Abs(d) < 1e-8f) { miss = o < b.min[i] || o > b.max[i]; continue; }
					float lo = (b.min[i] - o) / d, hi = (b.max[i] - o) / d;
					if (lo > hi) { var x = lo; lo = hi; hi = x; }
					if (lo > t0) { t0 = lo; n = Vector3.zero; n[i] = -Mathf.Sign(d); }
					t1 = Mathf.Min(t1, hi);
					miss = t0 > t1;
				}
				if (!miss && n != Vector3.zero && t0 <= best)
				{
					best = t0;
					hit = new RaycastHit { collider = c, point = ray.origin + ray.direction * t0, normal = n };
				}
			}
			return hit.collider != null;
		}
	}

	public partial class Camera
	{
		/// <summary>
		/// Every camera is mapped as orthographic from orthographicSize, and ScreenPointToRay
		/// always points along world forward whatever the camera's rotation, unlike Unity, which
		/// follows the camera's projection and facing.
		/// </summary>
		Vector3 View { get { float h = 2 * orthographicSize; return new Vector3(h * Screen.width / Screen.height, h, 1); } }
		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			Vector3 c = transform.position, v = View;
			return new Vector3(c.x + (s.x / Screen.width - 0.5f) * v.x, c.y + (s.y / Screen.height - 0.5f) * v.y, c.z + s.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position, v = View;
			return new Vector3(((p.x - c.x) / v.x + 0.5f) * Screen.width, ((p.y - c.y) / v.y + 0.5f) * Screen.height, p.z - c.z);
		}
		public Ray ScreenPointToRay(Vector3 s) { var p = ScreenToWorldPoint(s); p.z = transform.position.z; return new Ray(p, Vector3.forward); }
	}
}
