// Stand-in for the Unity engine (not Unity's code): a plain physics. Colliders are boxes or spheres in their
// transform's space; raycasts, sphere casts and overlaps; trigger Enter/Stay/Exit each fixed step;
// CharacterController.Move stops at colliders; rigidbodies fall, move and raise OnCollisionEnter; NavMeshAgent
// walks straight to its destination.
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine {

public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
public enum CollisionDetectionMode { Discrete, Continuous, ContinuousDynamic }
[Flags] public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }
[Flags] public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

public class Collider : Component {
	public bool isTrigger;
	public bool enabled { get => enabledField; set { if (enabledField != value) World.version++; enabledField = value; } }
	internal override bool IsEnabled => enabledField;
	internal virtual Vector3 LocalCenter => Vector3.zero;
	internal virtual Vector3 LocalSize => Vector3.one;
	internal bool Live => alive && enabledField && go.activeInHierarchy;
	public Rigidbody attachedRigidbody { get { for (Transform t = transform; t != null; t = t.parentTr) { var r = t.go.GetComponent<Rigidbody>(); if (r) return r; } return null; } }
	// The bounds as of this physics tick (a frame or a fixed step): other bodies see these.
	[NonSerialized] Bounds box; [NonSerialized] int boxTick = -1;
	internal Bounds Box { get { if (boxTick != Physics.tick) { box = bounds; boxTick = Physics.tick; } return box; } }
	public Bounds bounds {
		get {
			Vector3 pos = transform.position, s = transform.lossyScale; Quaternion rot = transform.rotation;
			Vector3 c = LocalCenter, h = LocalSize * 0.5f, min = Vector3.one * float.MaxValue, max = Vector3.one * float.MinValue;
			for (int i = 0; i < 8; i++) {
				Vector3 p = pos + rot * Vector3.Scale(s, c + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z));
				min = Vector3.Min(min, p); max = Vector3.Max(max, p);
			}
			return new Bounds((min + max) * 0.5f, max - min);
		}
	}
	internal virtual bool Cast(Vector3 o, Vector3 d, float radius, out float dist, out Vector3 normal) {
		Vector3 pos = transform.position, s = transform.lossyScale; Quaternion inv = Quaternion.Inverse(transform.rotation);
		Vector3 Local(Vector3 v) { v = inv * v; return new Vector3(s.x != 0 ? v.x / s.x : 0, s.y != 0 ? v.y / s.y : 0, s.z != 0 ? v.z / s.z : 0); }
		Vector3 lo = Local(o - pos), ld = Local(d);
		Vector3 grow = new Vector3(radius / Mathf.Max(Mathf.Abs(s.x), 1e-6f), radius / Mathf.Max(Mathf.Abs(s.y), 1e-6f), radius / Mathf.Max(Mathf.Abs(s.z), 1e-6f));
		Vector3 min = LocalCenter - LocalSize * 0.5f - grow, max = LocalCenter + LocalSize * 0.5f + grow;
		float tmin = float.MinValue, tmax = float.MaxValue; int axis = -1; float sign = 0;
		dist = 0; normal = Vector3.zero;
		for (int i = 0; i < 3; i++) {
			if (Mathf.Abs(ld[i]) < 1e-9f) { if (lo[i] < min[i] || lo[i] > max[i]) return false; continue; }
			float t1 = (min[i] - lo[i]) / ld[i], t2 = (max[i] - lo[i]) / ld[i];
			float sg = -1; if (t1 > t2) { float x = t1; t1 = t2; t2 = x; sg = 1; }
			if (t1 > tmin) { tmin = t1; axis = i; sign = sg; }
			if (t2 < tmax) tmax = t2;
			if (tmin > tmax) return false;
		}
		if (axis < 0 || tmin < 0) return false;
		dist = tmin;
		Vector3 ln = Vector3.zero; ln[axis] = sign;
		normal = (Quaternion.Inverse(inv) * new Vector3(ln.x / s.x, ln.y / s.y, ln.z / s.z)).normalized;
		return true;
	}
}

public class BoxCollider : Collider {
	public Vector3 center = Vector3.zero, size = Vector3.one;
	internal override Vector3 LocalCenter => center;
	internal override Vector3 LocalSize => size;
}
/// <summary>
/// The collider holds nothing of a mesh and takes the base unit box around its transform, while
/// Unity's MeshCollider uses the shape of its mesh.
/// </summary>
public class MeshCollider : Collider { }
public class SphereCollider : Collider {
	public Vector3 center = Vector3.zero;
	public float radius = 0.5f;
	internal override Vector3 LocalCenter => center;
	internal override Vector3 LocalSize => Vector3.one * radius * 2;
	internal override bool Cast(Vector3 o, Vector3 d, float extra, out float dist, out Vector3 normal) {
		Vector3 s = transform.lossyScale, c = transform.TransformPoint(center);
		float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z))) + extra;
		Vector3 oc = o - c; float b = Vector3.Dot(oc, d), q = oc.sqrMagnitude - r * r, disc = b * b - q;
		dist = 0; normal = Vector3.zero;
		if (q < 0 || disc < 0) return false;
		dist = -b - Mathf.Sqrt(disc);
		if (dist < 0) return false;
		normal = (o + d * dist - c).normalized;
		return true;
	}
}

public struct RaycastHit {
	public Vector3 point, normal;
	public float distance;
	public Collider collider;
	public Transform transform => collider ? collider.transform : null;
}

public class Collision {
	public Collider collider;
	public Vector3 relativeVelocity;
	public GameObject gameObject => collider ? collider.gameObject : null;
	public Transform transform => collider ? collider.transform : null;
	public Rigidbody rigidbody => collider ? collider.attachedRigidbody : null;
}

public class ControllerColliderHit {
	public Collider collider;
	public Vector3 moveDirection;
	public Transform transform => collider ? collider.transform : null;
}

public class Rigidbody : Component {
	public Vector3 velocity;
	[NonSerialized] internal Vector3 angularVelocity;
	/// <summary>
	/// sleepThreshold and maxAngularVelocity are stored but not read in this stub, so angular
	/// velocity is not clamped the way Unity clamps it.
	/// </summary>
	public float mass = 1, drag, sleepThreshold = 0.005f, maxAngularVelocity = 7;
	public bool useGravity = true, isKinematic, freezeRotation;
	public RigidbodyConstraints constraints;
	public CollisionDetectionMode collisionDetectionMode;
	public void AddForce(Vector3 f) { AddForce(f, ForceMode.Force); }
	public void AddForce(Vector3 f, ForceMode mode) {
		if (isKinematic) return;
		// Every mode changes velocity at once here, while Unity applies added forces during the
		// next physics step, so velocity read right after the call differs.
		switch (mode) {
			case ForceMode.Force: velocity += f * (Time.fixedDeltaTime / Mathf.Max(mass, 1e-6f)); break;
			case ForceMode.Acceleration: velocity += f * Time.fixedDeltaTime; break;
			case ForceMode.Impulse: velocity += f / Mathf.Max(mass, 1e-6f); break;
			default: velocity += f; break;
		}
	}
	public void AddRelativeForce(Vector3 f, ForceMode mode = ForceMode.Force) { AddForce(transform.TransformDirection(f), mode); }
	/// <summary>
	/// Only Force is scaled: Acceleration and Impulse add the torque straight to angular velocity
	/// like VelocityChange, and mass stands where Unity uses the inertia tensor.
	/// </summary>
	public void AddTorque(Vector3 t, ForceMode mode = ForceMode.Force) { if (!isKinematic) angularVelocity += mode == ForceMode.Force ? t * (Time.fixedDeltaTime / Mathf.Max(mass, 1e-6f)) : t; }
	public void AddRelativeTorque(Vector3 t, ForceMode mode = ForceMode.Force) { AddTorque(transform.TransformDirection(t), mode); }
	public void AddForceAtPosition(Vector3 f, Vector3 position, ForceMode mode = ForceMode.Force) { AddForce(f, mode); AddTorque(Vector3.Cross(position - transform.position, f), mode); }
	public void AddExplosionForce(float force, Vector3 pos, float radius, float upwards = 0, ForceMode mode = ForceMode.Force) {
		Vector3 d = transform.position - pos; float dist = d.magnitude;
		if (radius > 0 && dist > radius) return;
		float k = radius > 0 ? 1 - dist / radius : 1;
		// A Force mode is applied as Impulse here, so the velocity change is not scaled by the
		// fixed step as Unity's Force mode is.
		AddForce((d.normalized + Vector3.up * upwards).normalized * force * k, mode == ForceMode.Force ? ForceMode.Impulse : mode);
	}
	/// <summary>
	/// Empty body, because this stub has no sleep state; Unity's WakeUp wakes a sleeping body.
	/// </summary>
	public void WakeUp() { }
}

public class CharacterController : Collider {
	public float height = 2f, radius = 0.5f, stepOffset = 0.3f;
	public Vector3 center;
	[NonSerialized] public bool isGrounded;
	[NonSerialized] Vector3 vel;
	public Vector3 velocity => vel;
	internal override Vector3 LocalCenter => center;
	/// <summary>
	/// The controller is an upright box here, not the capsule Unity uses, and stepOffset is not
	/// read, so a ledge of any height stops a move.
	/// </summary>
	internal override Vector3 LocalSize => new Vector3(radius * 2, Mathf.Max(height, radius * 2), radius * 2);
	public CollisionFlags Move(Vector3 motion) {
		Vector3 start = transform.position;
		var hits = Physics.MoveBody(transform, motion, out CollisionFlags collisionFlags);
		isGrounded = (collisionFlags & CollisionFlags.Below) != 0;
		vel = Time.deltaTime > 0 ? (transform.position - start) / Time.deltaTime : Vector3.zero;
		foreach (var h in hits) {
			var hit = new ControllerColliderHit { collider = h.Key, moveDirection = motion.normalized };
			gameObject.SendMessage("OnControllerColliderHit", hit, SendMessageOptions.DontRequireReceiver);
		}
		return collisionFlags;
	}
}

public static class Physics {
	const int DefaultRaycastLayers = ~(1 << 2), AllLayers = ~0;
	public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
	static HashSet<(Collider, Collider)> triggerPairs = new HashSet<(Collider, Collider)>();
	static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
	internal static void ResetState() { triggerPairs.Clear(); contacts.Clear(); gravity = new Vector3(0, -9.81f, 0); }

	static int collidersVersion = -1;
	static List<Collider> colliders;
	internal static List<Collider> Colliders() {
		if (collidersVersion != World.version) { colliders = World.Live<Collider>().Where(c => c.Live).ToList(); collidersVersion = World.version; }
		return colliders;
	}
	static bool InMask(Collider c, int mask) => (mask & (1 << c.gameObject.layer)) != 0;

	// Queries hit triggers too, as Unity's do by default.
	static List<RaycastHit> Cast(Vector3 origin, Vector3 direction, float radius, float maxDistance, int layerMask) {
		var hits = new List<RaycastHit>();
		Vector3 d = direction.normalized;
		if (d == Vector3.zero) return hits;
		foreach (var c in Colliders()) {
			if (!InMask(c, layerMask) || !Near(c.Box, origin, d, radius + 0.01f, maxDistance)) continue;
			if (c.Cast(origin, d, radius, out float dist, out Vector3 n) && dist <= maxDistance)
				hits.Add(new RaycastHit { point = origin + d * dist - n * radius, distance = dist, normal = n, collider = c });
		}
		hits.Sort((a, b) => a.distance.CompareTo(b.distance));
		return hits;
	}
	// A broad test: does the ray (grown by radius) come within reach of the box?
	static bool Near(Bounds b, Vector3 o, Vector3 d, float radius, float maxDistance) {
		Vector3 min = b.min - Vector3.one * radius, max = b.max + Vector3.one * radius;
		float t0 = 0, t1 = maxDistance;
		for (int i = 0; i < 3; i++) {
			if (Mathf.Abs(d[i]) < 1e-9f) { if (o[i] < min[i] || o[i] > max[i]) return false; continue; }
			float a = (min[i] - o[i]) / d[i], c = (max[i] - o[i]) / d[i];
			if (a > c) { float x = a; a = c; c = x; }
			t0 = Mathf.Max(t0, a); t1 = Mathf.Min(t1, c);
			if (t0 > t1) return false;
		}
		return true;
	}
	public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
		SphereCast(origin, 0, direction, out hitInfo, maxDistance, layerMask);
	public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) => Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
	public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) {
		var hits = Cast(origin, direction, radius, maxDistance, layerMask);
		hitInfo = hits.FirstOrDefault();
		return hits.Count > 0;
	}
	/// <summary>
	/// Colliders other than spheres are measured against their world-aligned bounds, so a rotated
	/// box reaches farther here than Unity's exact shape test finds.
	/// </summary>
	public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers) =>
		Colliders().Where(c => InMask(c, layerMask) && Distance(c, position) <= radius).ToArray();
	static float Distance(Collider c, Vector3 p) {
		if (c is SphereCollider s) { Vector3 sc = s.transform.lossyScale; return Mathf.Max(0, Vector3.Distance(p, s.transform.TransformPoint(s.center)) - s.radius * Mathf.Max(Mathf.Abs(sc.x), Mathf.Max(Mathf.Abs(sc.y), Mathf.Abs(sc.z)))); }
		return Vector3.Distance(c.bounds.ClosestPoint(p), p);
	}
	static bool Overlap(Bounds a, Bounds b, float eps) =>
		a.min.x < b.max.x - eps && a.max.x > b.min.x + eps && a.min.y < b.max.y - eps && a.max.y > b.min.y + eps && a.min.z < b.max.z - eps && a.max.z > b.min.z + eps;

	// Moves a body axis by axis, stopping at solid colliders that are not part of it; returns what it met.
	internal static List<KeyValuePair<Collider, Vector3>> MoveBody(Transform tr, Vector3 motion, out CollisionFlags flags) {
		flags = CollisionFlags.None;
		var met = new List<KeyValuePair<Collider, Vector3>>();
		var own = tr.go.GetComponentsInChildren<Collider>().Where(c => c.Live && !c.isTrigger).ToList();
		if (own.Count == 0) { tr.position += motion; return met; }
		// only what the move could reach: the body's bounds grown by the motion
		Bounds reach = Union(own);
		reach.extents += new Vector3(Mathf.Abs(motion.x), Mathf.Abs(motion.y), Mathf.Abs(motion.z)) + Vector3.one * 0.01f;
		var solids = Colliders().Where(c => !c.isTrigger && !c.transform.IsChildOf(tr))
			.Select(c => new KeyValuePair<Collider, Bounds>(c, c.Box)).Where(c => c.Value.Intersects(reach)).ToList();
		// first out of what the body already sits in (after a change of shape), along the shallowest axis
		foreach (var s in solids) {
			Bounds a = Union(own), b = s.Value;
			if (!Overlap(a, b, 1e-4f)) continue;
			Vector3 push = Vector3.zero; float best = float.MaxValue;
			for (int i = 0; i < 3; i++)
				foreach (float p in new[] { b.max[i] - a.min[i], b.min[i] - a.max[i] })
					if (Mathf.Abs(p) < best) { best = Mathf.Abs(p); push = Vector3.zero; push[i] = p; }
			tr.position += push;
		}
		foreach (int axis in new[] { 0, 2, 1 }) {
			float d = motion[axis];
			if (d == 0) continue;
			var before = Union(own);
			var already = new HashSet<Collider>(solids.Where(s => Overlap(before, s.Value, 1e-4f)).Select(s => s.Key));
			Vector3 step = Vector3.zero; step[axis] = d;
			tr.position += step;
			var after = Union(own);
			float back = 0; Collider hit = null;
			foreach (var sb in solids) {
				Collider s = sb.Key;
				if (already.Contains(s)) continue;
				Bounds b = sb.Value;
				if (!Overlap(after, b, 1e-4f)) continue;
				float push = d > 0 ? b.min[axis] - after.max[axis] : b.max[axis] - after.min[axis];
				if (Mathf.Abs(push) > Mathf.Abs(back)) { back = push; hit = s; }
				Vector3 n = Vector3.zero; n[axis] = d > 0 ? -1 : 1;
				met.Add(new KeyValuePair<Collider, Vector3>(s, n));
			}
			if (hit != null) {
				Vector3 fix = Vector3.zero; fix[axis] = back; tr.position += fix;
				flags |= axis == 1 ? (d < 0 ? CollisionFlags.Below : CollisionFlags.Above) : CollisionFlags.Sides;
			}
		}
		return met;
	}
	static Bounds Union(List<Collider> cs) {
		Vector3 min = Vector3.one * float.MaxValue, max = Vector3.one * float.MinValue;
		foreach (var c in cs) { Bounds b = c.bounds; min = Vector3.Min(min, b.min); max = Vector3.Max(max, b.max); }
		return new Bounds((min + max) * 0.5f, max - min);
	}

	internal static int tick;
	internal static void Step(float dt) {
		tick++;
		var newContacts = new HashSet<(Collider, Collider)>();
		foreach (var rb in World.Live<Rigidbody>().ToArray()) {
			if (!rb || rb.isKinematic || !rb.go.activeInHierarchy) continue;
			if (rb.useGravity) rb.velocity += gravity * dt;
			if (rb.drag > 0) rb.velocity *= Mathf.Clamp01(1 - rb.drag * dt);
			var c = rb.constraints;
			if ((c & RigidbodyConstraints.FreezePositionX) != 0) rb.velocity = new Vector3(0, rb.velocity.y, rb.velocity.z);
			if ((c & RigidbodyConstraints.FreezePositionY) != 0) rb.velocity = new Vector3(rb.velocity.x, 0, rb.velocity.z);
			if ((c & RigidbodyConstraints.FreezePositionZ) != 0) rb.velocity = new Vector3(rb.velocity.x, rb.velocity.y, 0);
			if (rb.angularVelocity != Vector3.zero && !rb.freezeRotation && (c & RigidbodyConstraints.FreezeRotation) != RigidbodyConstraints.FreezeRotation)
				rb.transform.rotation = Quaternion.AngleAxis(rb.angularVelocity.magnitude * Mathf.Rad2Deg * dt, rb.angularVelocity) * rb.transform.rotation;
			Vector3 v = rb.velocity;
			var met = MoveBody(rb.transform, v * dt, out _);
			foreach (var m in met) {
				Vector3 n = m.Value;
				// Each contact zeroes the velocity along its axis, with no friction or bounciness
				// from a physic material applied.
				for (int i = 0; i < 3; i++) if (n[i] != 0) { Vector3 nv = rb.velocity; nv[i] = 0; rb.velocity = nv; }
				var mine = rb.GetComponentsInChildren<Collider>().FirstOrDefault(x => x.Live && !x.isTrigger);
				if (mine == null) continue;
				newContacts.Add((mine, m.Key));
				if (contacts.Contains((mine, m.Key))) continue;
				Vector3 other = m.Key.attachedRigidbody ? m.Key.attachedRigidbody.velocity : Vector3.zero;
				// Only OnCollisionEnter is sent; this stub raises no OnCollisionStay or
				// OnCollisionExit, which Unity does.
				rb.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = m.Key, relativeVelocity = other - v }, SendMessageOptions.DontRequireReceiver);
				m.Key.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = mine, relativeVelocity = v - other }, SendMessageOptions.DontRequireReceiver);
			}
		}
		contacts = newContacts;
		Triggers();
	}
	static bool Dynamic(Collider c) => c is CharacterController || c.attachedRigidbody;
	static bool SameBody(Collider a, Collider b) {
		Rigidbody ra = a.attachedRigidbody;
		if (ra && ra == b.attachedRigidbody) return true;
		return a is CharacterController && b.transform.IsChildOf(a.transform);
	}
	static void Triggers() {
		var all = Colliders().Select(c => new KeyValuePair<Collider, Bounds>(c, c.Box)).ToList();
		var now = new HashSet<(Collider, Collider)>();
		foreach (var ab in all.Where(x => Dynamic(x.Key)))
			foreach (var bb in all) {
				Collider a = ab.Key, b = bb.Key;
				if (a == b || !(a.isTrigger || b.isTrigger) || !Overlap(ab.Value, bb.Value, 0) || SameBody(a, b) || SameBody(b, a)) continue;
				var key = a.id < b.id ? (a, b) : (b, a);
				now.Add(key);
			}
		foreach (var p in now) Tell(p, triggerPairs.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
		foreach (var p in triggerPairs) if (!now.Contains(p) && p.Item1 && p.Item2) Tell(p, "OnTriggerExit");
		triggerPairs = now;
	}
	static void Tell((Collider, Collider) p, string message) {
		foreach (var (self, other) in new[] { (p.Item1, p.Item2), (p.Item2, p.Item1) }) {
			if (!self || !other || !self.go.activeInHierarchy) continue;
			self.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
			var rb = self.attachedRigidbody;
			if (rb && rb.gameObject != self.gameObject) rb.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
		}
	}
}
}

namespace UnityEngine {
public class NavMeshAgent : Behaviour, IEngineComponent {
	public float speed = 3.5f, stoppingDistance, radius = 0.5f;
	[NonSerialized] Vector3 dest, vel; [NonSerialized] bool hasDest;
	public Vector3 destination { get => hasDest ? dest : transform.position; set => SetDestination(value); }
	public Vector3 velocity { get => vel; set => vel = value; }
	public float remainingDistance => hasDest ? Vector3.Distance(transform.position, dest) : 0;
	/// <summary>
	/// Always returns true, and the agent walks straight; Unity returns false when no path can be
	/// requested and follows the NavMesh.
	/// </summary>
	public bool SetDestination(Vector3 target) { dest = target; hasDest = true; return true; }
	void IEngineComponent.ActiveChanged(bool on) { if (!on) vel = Vector3.zero; }
	void IEngineComponent.Tick() {
		if (!hasDest) { vel = Vector3.zero; return; }
		Vector3 to = dest - transform.position; float dist = to.magnitude;
		if (dist <= Mathf.Max(stoppingDistance, 0.01f)) { vel = Vector3.zero; return; }
		float step = Mathf.Min(speed * Time.deltaTime, dist - stoppingDistance);
		vel = to / dist * speed;
		transform.position += to / dist * Mathf.Max(step, 0);
		Vector3 flat = new Vector3(to.x, 0, to.z);
		// The agent faces its heading at once, while Unity turns it at angularSpeed.
		if (flat.sqrMagnitude > 1e-6f) transform.rotation = Quaternion.LookRotation(flat);
	}
}
/// <summary>
/// carving and height are only stored: nothing here carves the NavMesh or steers agents around the
/// obstacle as Unity's NavMeshObstacle does.
/// </summary>
public class NavMeshObstacle : Behaviour { public bool carving; public float height = 2; }
}
