// Stand-in for the Unity engine (not Unity's code): Object, GameObject, Component, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine {

public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

public class Object {
	static int nextId;
	[NonSerialized] internal bool destroyed;
	[NonSerialized] internal int id = ++nextId;
	[NonSerialized] internal string objName = "";
	public virtual string name { get { return objName; } set { objName = value ?? ""; } }
	internal bool alive => !destroyed;

	public static bool operator ==(Object a, Object b) {
		bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
		if (an || bn) return an && bn;
		return ReferenceEquals(a, b);
	}
	public static bool operator !=(Object a, Object b) => !(a == b);
	public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
	public override bool Equals(object o) => o is Object u ? this == u : o == null && destroyed;
	public override int GetHashCode() => id;
	public override string ToString() => name + " (" + GetType().Name + ")";

	public static void Destroy(Object obj) { Destroy(obj, 0f); }
	public static void Destroy(Object obj, float t) { if (obj) World.ScheduleDestroy(obj, t); }
	public static void DestroyImmediate(Object obj) { if (obj) World.DestroyNow(obj); }
	/// <summary>
	/// allowAssets is ignored here, so the call acts as plain DestroyImmediate; in Unity it must be
	/// true before an asset can be destroyed.
	/// </summary>
	public static void DestroyImmediate(Object obj, bool allowAssets) { DestroyImmediate(obj); }
	public static void DontDestroyOnLoad(Object obj) {
		GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
		// Here the root above a child is marked, so its whole hierarchy is kept, while Unity's
		// DontDestroyOnLoad works only on root objects and only warns when given a child.
		if (go) go.transform.root.gameObject.persistent = true;
	}
	public static Object Instantiate(Object original) => World.Clone(original, null, null, null);
	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => World.Clone(original, position, rotation, null);
	public static Object Instantiate(Object original, Transform parent) => World.Clone(original, null, null, parent);
	public static T Instantiate<T>(T original) where T : Object => (T)World.Clone(original, null, null, null);
	public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)World.Clone(original, position, rotation, null);
	public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)World.Clone(original, null, null, parent);
	public static Object FindObjectOfType(Type t) => World.FindObjects(t).FirstOrDefault();
	public static T FindObjectOfType<T>() where T : Object => World.FindObjects(typeof(T)).Cast<T>().FirstOrDefault();
	public static Object[] FindObjectsOfType(Type t) => World.FindObjects(t).ToArray();
	public static T[] FindObjectsOfType<T>() where T : Object => World.FindObjects(typeof(T)).Cast<T>().ToArray();
}

public sealed class GameObject : Object {
	[NonSerialized] internal readonly List<Component> components = new List<Component>();
	[NonSerialized] internal bool active = true;
	[NonSerialized] internal bool template;
	[NonSerialized] internal bool persistent;
	[NonSerialized] internal Transform tr;
	public string tag = "Untagged";
	public int layer;

	public GameObject() : this("New Game Object") { }
	public GameObject(string name) : this(name, new Type[0]) { }
	public GameObject(string name, params Type[] types) {
		objName = name ?? "";
		tr = new Transform();
		tr.go = this;
		components.Add(tr);
		World.Register(this);
		foreach (Type t in types) AddComponent(t);
	}
	internal GameObject(string name, bool noRegister) { objName = name; tr = new Transform(); tr.go = this; components.Add(tr); }

	public Transform transform => tr;
	public GameObject gameObject => this;
	public bool activeSelf => active;
	public bool activeInHierarchy => active && !template && !destroyed && (tr.parentTr == null || tr.parentTr.go.activeInHierarchy);
	internal bool isTemplate => template || (tr.parentTr != null && tr.parentTr.go.isTemplate);

	public void SetActive(bool value) {
		if (active == value) return;
		bool was = activeInHierarchy;
		active = value;
		if (was != activeInHierarchy) World.ActivationChanged(this);
	}

	public Component AddComponent(Type t) {
		foreach (RequireComponent rc in t.GetCustomAttributes(typeof(RequireComponent), true))
			foreach (Type need in new[] { rc.m_Type0, rc.m_Type1 })
				if (need != null && GetComponent(need) == null) AddComponent(need);
		if (t == typeof(Transform)) return tr;
		var c = (Component)Activator.CreateInstance(t, true);
		c.go = this;
		World.InitSerialized(c);
		components.Add(c);
		World.ComponentAdded(c);
		return c;
	}
	public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
	public Component AddComponent(string className) => AddComponent(World.FindType(className));

	public Component GetComponent(Type t) { foreach (var c in components) if (c && t.IsInstanceOfType(c)) return c; return null; }
	public T GetComponent<T>() { foreach (var c in components) if (c && c is T x) return x; return default(T); }
	public Component GetComponent(string type) { foreach (var c in components) if (c && World.IsNamed(c.GetType(), type)) return c; return null; }
	public Component[] GetComponents(Type t) => components.Where(c => c && t.IsInstanceOfType(c)).ToArray();
	public T[] GetComponents<T>() => components.Where(c => c).OfType<T>().ToArray();
	public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
	public T GetComponentInChildren<T>(bool includeInactive) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
	public Component GetComponentInChildren(Type t) => (Component)GetComponentsInChildren(t, false).FirstOrDefault();
	public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
	public T[] GetComponentsInChildren<T>(bool includeInactive) => World.Descendants(this, includeInactive).SelectMany(g => g.components.Where(c => c).OfType<T>()).ToArray();
	public Component[] GetComponentsInChildren(Type t, bool includeInactive = false) => World.Descendants(this, includeInactive).SelectMany(g => g.components.Where(c => c && t.IsInstanceOfType(c))).ToArray();
	public T GetComponentInParent<T>() {
		for (Transform p = tr; p != null; p = p.parentTr)
			if (p.go.activeInHierarchy) { T c = p.go.GetComponent<T>(); if (c != null && !(c is Object o && !o)) return c; }
		return default(T);
	}
	public T[] GetComponentsInParent<T>() {
		var list = new List<T>();
		// Ancestors are walked whether they are active or not, so components on inactive parents
		// are returned too; Unity's GetComponentsInParent without includeInactive leaves them out.
		for (Transform p = tr; p != null; p = p.parentTr) list.AddRange(p.go.GetComponents<T>());
		return list.ToArray();
	}

	public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
	public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
	public void SendMessage(string methodName, SendMessageOptions options) { Messages.Send(new[] { this }, methodName, null, false, options); }
	public void SendMessage(string methodName, object value, SendMessageOptions options) { Messages.Send(new[] { this }, methodName, value, true, options); }
	public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver, false); }
	public void BroadcastMessage(string methodName, object value) { BroadcastMessage(methodName, value, SendMessageOptions.RequireReceiver, true); }
	public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options, false); }
	public void BroadcastMessage(string methodName, object value, SendMessageOptions options) { BroadcastMessage(methodName, value, options, true); }
	void BroadcastMessage(string m, object v, SendMessageOptions o, bool hasValue) { Messages.Send(World.Descendants(this, false).ToArray(), m, v, hasValue, o); }
	public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
		var list = new List<GameObject>();
		for (Transform p = tr; p != null; p = p.parentTr) list.Add(p.go);
		Messages.Send(list.ToArray(), methodName, value, value != null, options);
	}
	public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }

	public static GameObject Find(string name) => World.Find(name);
	public static GameObject FindWithTag(string tag) => World.FindTagged(tag).FirstOrDefault();
	public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
	public static GameObject[] FindGameObjectsWithTag(string tag) => World.FindTagged(tag).ToArray();
}

public class Component : Object {
	[NonSerialized] internal GameObject go;
	[NonSerialized] internal bool enabledField = true;
	public GameObject gameObject => go;
	public Transform transform => go?.tr;
	public override string name { get { return go != null ? go.name : objName; } set { if (go != null) go.name = value; } }
	public string tag { get => go.tag; set => go.tag = value; }
	internal virtual bool IsEnabled => true;

	public Component GetComponent(Type t) => go.GetComponent(t);
	public T GetComponent<T>() => go.GetComponent<T>();
	public Component GetComponent(string type) => go.GetComponent(type);
	public Component[] GetComponents(Type t) => go.GetComponents(t);
	public T[] GetComponents<T>() => go.GetComponents<T>();
	public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
	public T GetComponentInChildren<T>(bool includeInactive) => go.GetComponentInChildren<T>(includeInactive);
	public Component GetComponentInChildren(Type t) => go.GetComponentInChildren(t);
	public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
	public T[] GetComponentsInChildren<T>(bool includeInactive) => go.GetComponentsInChildren<T>(includeInactive);
	public Component[] GetComponentsInChildren(Type t, bool includeInactive = false) => go.GetComponentsInChildren(t, includeInactive);
	public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
	public T[] GetComponentsInParent<T>() => go.GetComponentsInParent<T>();
	public void SendMessage(string m) => go.SendMessage(m);
	public void SendMessage(string m, object v) => go.SendMessage(m, v);
	public void SendMessage(string m, SendMessageOptions o) => go.SendMessage(m, o);
	public void SendMessage(string m, object v, SendMessageOptions o) => go.SendMessage(m, v, o);
	public void BroadcastMessage(string m) => go.BroadcastMessage(m);
	public void BroadcastMessage(string m, object v) => go.BroadcastMessage(m, v);
	public void BroadcastMessage(string m, SendMessageOptions o) => go.BroadcastMessage(m, o);
	public void BroadcastMessage(string m, object v, SendMessageOptions o) => go.BroadcastMessage(m, v, o);
	public void SendMessageUpwards(string m, object v = null, SendMessageOptions o = SendMessageOptions.RequireReceiver) => go.SendMessageUpwards(m, v, o);
	public void SendMessageUpwards(string m, SendMessageOptions o) => go.SendMessageUpwards(m, o);
}

public class Behaviour : Component {
	public bool enabled {
		get { return enabledField; }
		set { if (enabledField == value) return; enabledField = value; World.EnabledChanged(this); }
	}
	internal override bool IsEnabled => enabledField;
}

public class YieldInstruction { }
public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
public sealed class WaitForEndOfFrame : YieldInstruction { }
public sealed class Coroutine : YieldInstruction {
	internal MonoBehaviour owner;
	internal string methodName;
	internal IEnumerator routine;
	internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
	internal bool done;
	internal object waitFor;
	internal float resumeAt;
	internal int yieldedFrame;
}

public class MonoBehaviour : Behaviour {
	[NonSerialized] internal bool awoken, started, onEnabled;

	public Coroutine StartCoroutine(IEnumerator routine) => World.StartCoroutine(this, routine, null);
	public Coroutine StartCoroutine(string methodName) => World.StartCoroutineByName(this, methodName, null, false);
	public Coroutine StartCoroutine(string methodName, object value) => World.StartCoroutineByName(this, methodName, value, true);
	public void StopCoroutine(string methodName) => World.StopCoroutines(this, c => c.methodName == methodName);
	public void StopCoroutine(IEnumerator routine) => World.StopCoroutines(this, c => c.routine == routine);
	public void StopCoroutine(Coroutine routine) => World.StopCoroutines(this, c => c == routine);
	public void StopAllCoroutines() => World.StopCoroutines(this, c => true);
	public void Invoke(string methodName, float time) => World.AddInvoke(this, methodName, time, -1f);
	public void InvokeRepeating(string methodName, float time, float repeatRate) => World.AddInvoke(this, methodName, time, repeatRate);
	public void CancelInvoke() => World.CancelInvokes(this, null);
	public void CancelInvoke(string methodName) => World.CancelInvokes(this, methodName);
	public bool IsInvoking() => World.IsInvoking(this, null);
	public bool IsInvoking(string methodName) => World.IsInvoking(this, methodName);
	public static void print(object message) => Debug.Log(message);
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public sealed class RequireComponent : Attribute {
	public Type m_Type0, m_Type1;
	public RequireComponent(Type t) { m_Type0 = t; }
	public RequireComponent(Type t, Type t2) { m_Type0 = t; m_Type1 = t2; }
}
public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
/// <summary>
/// minLines and maxLines are dropped here, while Unity's attribute keeps them as fields.
/// </summary>
[AttributeUsage(AttributeTargets.Field)] public sealed class TextAreaAttribute : Attribute { public TextAreaAttribute(int minLines, int maxLines) { } }
}
