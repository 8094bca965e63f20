// Stand-in for the Unity engine (not Unity's code): Transform, the object hierarchy and its local/world space.
using System.Collections;
using System.Collections.Generic;
using StandIn;

namespace UnityEngine {

public enum Space { World, Self }

public class Transform : Component, IEnumerable {
	internal Vector3 lpos;
	internal Quaternion lrot = Quaternion.identity;
	internal Vector3 lscale = Vector3.one;
	[System.NonSerialized] internal Transform parentTr;
	[System.NonSerialized] internal readonly List<Transform> children = new List<Transform>();

	public Vector3 localPosition { get => lpos; set => lpos = value; }
	public Quaternion localRotation { get => lrot; set => lrot = value; }
	public Vector3 localScale { get => lscale; set => lscale = value; }
	public Vector3 localEulerAngles { get => lrot.eulerAngles; set => lrot = Quaternion.Euler(value); }
	public Vector3 position {
		get => parentTr == null ? lpos : parentTr.TransformPoint(lpos);
		set => lpos = parentTr == null ? value : parentTr.InverseTransformPoint(value);
	}
	public Quaternion rotation {
		get => parentTr == null ? lrot : parentTr.rotation * lrot;
		set => lrot = parentTr == null ? value : Quaternion.Inverse(parentTr.rotation) * value;
	}
	public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
	public Vector3 lossyScale => parentTr == null ? lscale : Vector3.Scale(parentTr.lossyScale, lscale);
	public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
	public Vector3 right { get => rotation * Vector3.right; set => rotation = Quaternion.FromToRotation(Vector3.right, value); }
	public Vector3 up { get => rotation * Vector3.up; set => rotation = Quaternion.FromToRotation(Vector3.up, value); }

	public Transform parent { get => parentTr; set => SetParent(value, true); }
	public void SetParent(Transform p) { SetParent(p, true); }
	public void SetParent(Transform p, bool worldPositionStays) {
		if (p == parentTr) return;
		Vector3 wp = position; Quaternion wr = rotation; Vector3 ws = lossyScale;
		bool was = go.activeInHierarchy;
		parentTr?.children.Remove(this);
		parentTr = p;
		p?.children.Add(this);
		if (worldPositionStays) {
			position = wp; rotation = wr;
			Vector3 ps = p == null ? Vector3.one : p.lossyScale;
			lscale = new Vector3(ps.x != 0 ? ws.x / ps.x : ws.x, ps.y != 0 ? ws.y / ps.y : ws.y, ps.z != 0 ? ws.z / ps.z : ws.z);
		}
		if (was != go.activeInHierarchy) World.ActivationChanged(go);
	}
	public Transform root { get { Transform t = this; while (t.parentTr != null) t = t.parentTr; return t; } }
	public int childCount => children.Count;
	public bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t.parentTr) if (t == p) return true; return false; }
	public Transform Find(string path) {
		Transform t = this;
		foreach (string part in path.Split('/')) {
			Transform next = null;
			foreach (var c in t.children) if (c && c.go.name == part) { next = c; break; }
			if (next == null) return null;
			t = next;
		}
		return t;
	}
	public Transform FindChild(string path) => Find(path);
	/// <summary>
	/// Enumerates a copy of the child list taken when the loop starts, so reparenting children
	/// inside a foreach still visits each of them once. This is unlike Unity, whose enumeration
	/// reads the live child list and can skip children moved away during the loop.
	/// </summary>
	public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

	public Vector3 TransformPoint(Vector3 p) {
		Vector3 w = lpos + lrot * Vector3.Scale(lscale, p);
		return parentTr == null ? w : parentTr.TransformPoint(w);
	}
	public Vector3 TransformPoint(float x, float y, float z) => TransformPoint(new Vector3(x, y, z));
	public Vector3 InverseTransformPoint(Vector3 p) {
		Vector3 l = parentTr == null ? p : parentTr.InverseTransformPoint(p);
		Vector3 r = Quaternion.Inverse(lrot) * (l - lpos);
		return new Vector3(lscale.x != 0 ? r.x / lscale.x : 0, lscale.y != 0 ? r.y / lscale.y : 0, lscale.z != 0 ? r.z / lscale.z : 0);
	}
	public Vector3 TransformDirection(Vector3 d) => rotation * d;
	public Vector3 TransformDirection(float x, float y, float z) => rotation * new Vector3(x, y, z);
	public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;

	public void Translate(Vector3 v) { Translate(v, Space.Self); }
	public void Translate(Vector3 v, Space relativeTo) { position += relativeTo == Space.World ? v : TransformDirection(v); }
	public void Translate(Vector3 v, Transform relativeTo) { position += relativeTo ? relativeTo.TransformDirection(v) : v; }
	public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
	public void Translate(float x, float y, float z, Space relativeTo) { Translate(new Vector3(x, y, z), relativeTo); }
	public void Rotate(Vector3 euler) { Rotate(euler, Space.Self); }
	public void Rotate(Vector3 euler, Space relativeTo) {
		Quaternion q = Quaternion.Euler(euler);
		if (relativeTo == Space.Self) lrot = lrot * q; else rotation = q * rotation;
	}
	public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z), Space.Self); }
	public void Rotate(float x, float y, float z, Space relativeTo) { Rotate(new Vector3(x, y, z), relativeTo); }
	public void Rotate(Vector3 axis, float angle) { Rotate(axis, angle, Space.Self); }
	public void Rotate(Vector3 axis, float angle, Space relativeTo) {
		if (relativeTo == Space.Self) lrot = lrot * Quaternion.AngleAxis(angle, axis); else rotation = Quaternion.AngleAxis(angle, axis) * rotation;
	}
	public void RotateAround(Vector3 point, Vector3 axis, float angle) {
		Quaternion q = Quaternion.AngleAxis(angle, axis);
		position = point + q * (position - point);
		rotation = q * rotation;
	}
	public void LookAt(Transform target) { if (target) LookAt(target.position, Vector3.up); }
	public void LookAt(Transform target, Vector3 worldUp) { if (target) LookAt(target.position, worldUp); }
	public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
	public void LookAt(Vector3 worldPosition, Vector3 worldUp) {
		Vector3 d = worldPosition - position;
		if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d, worldUp);
	}
}
}
