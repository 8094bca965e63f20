// Stand-in for the Unity engine (not Unity's code): the world of objects, their life cycle, the frame loop,
// coroutines, invokes, deferred destroys, cloning and scene loading. The host program drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn {

public static class World {
	public static TextWriter Out = Console.Out;
	static readonly List<GameObject> all = new List<GameObject>();
	static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
	static readonly List<Coroutine> coroutines = new List<Coroutine>();
	class Invocation { public MonoBehaviour owner; public string method; public float at, repeat; }
	static readonly List<Invocation> invokes = new List<Invocation>();
	static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
	static int building;
	static string pendingLoad; static bool pendingAdditive;
	public static readonly List<KeyValuePair<string, Action>> Scenes = new List<KeyValuePair<string, Action>>();
	public static string CurrentScene = "";
	public static bool QuitRequested;
	static float fixedAccum;

	public static void Log(string kind, string text) { Out.WriteLine("[" + kind + "] " + text); }

	// ---- registry ----
	// Bumped on every change of which objects and components are live, so the lists below can be cached.
	internal static int version;
	static readonly Dictionary<Type, KeyValuePair<int, object>> cache = new Dictionary<Type, KeyValuePair<int, object>>();
	// The live components of a type on active objects (enabled or not), rebuilt only after a change.
	internal static List<T> Live<T>() {
		if (cache.TryGetValue(typeof(T), out var e) && e.Key == version) return (List<T>)e.Value;
		var list = new List<T>();
		foreach (var g in all) if (g.alive && g.activeInHierarchy) foreach (var c in g.components) if (c is T t && c.alive) list.Add(t);
		cache[typeof(T)] = new KeyValuePair<int, object>(version, list);
		return list;
	}
	internal static void Register(GameObject g) { all.Add(g); version++; }
	public static IEnumerable<GameObject> Objects => all.Where(g => g.alive);
	internal static IEnumerable<GameObject> Descendants(GameObject g, bool includeInactive) {
		if (!includeInactive && !g.activeInHierarchy) yield break;
		yield return g;
		foreach (var c in g.tr.children.ToArray())
			foreach (var d in Descendants(c.go, includeInactive)) yield return d;
	}
	internal static IEnumerable<Object> FindObjects(Type t) {
		foreach (var g in all.ToArray())
			if (g.alive && g.activeInHierarchy) {
				if (t.IsInstanceOfType(g)) yield return g;
				foreach (var c in g.components.ToArray()) if (c && t.IsInstanceOfType(c)) yield return c;
			}
	}
	internal static GameObject Find(string path) {
		string[] parts = path.Trim('/').Split('/');
		foreach (var g in all)
			if (g.alive && g.activeInHierarchy && g.name == parts[parts.Length - 1]) {
				Transform t = g.tr; bool ok = true;
				for (int i = parts.Length - 2; i >= 0 && ok; i--) { t = t.parentTr; ok = t != null && t.go.name == parts[i]; }
				if (ok && (!path.StartsWith("/") || t.parentTr == null)) return g;
			}
		return null;
	}
	/// <summary>
	/// Any tag string is accepted, and a tag no object carries just gives an empty list; Unity
	/// throws when searching for a tag that is not defined.
	/// </summary>
	internal static IEnumerable<GameObject> FindTagged(string tag) => all.Where(g => g.alive && g.activeInHierarchy && g.tag == tag).ToList();
	static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();
	internal static Type FindType(string name) {
		if (typeCache.TryGetValue(name, out Type t)) return t;
		foreach (var a in AppDomain.CurrentDomain.GetAssemblies()) {
			Type[] ts; try { ts = a.GetTypes(); } catch (ReflectionTypeLoadException e) { ts = e.Types.Where(x => x != null).ToArray(); }
			t = ts.FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
			if (t != null) break;
		}
		return typeCache[name] = t;
	}
	internal static bool IsNamed(Type t, string name) { for (; t != null; t = t.BaseType) if (t.Name == name) return true; return false; }

	// ---- life cycle ----
	static bool IsEngineField(FieldInfo f) => f.DeclaringType.Assembly == typeof(Object).Assembly && f.DeclaringType.Namespace == "UnityEngine";
	/// <summary>
	/// Only public fields and the engine's own fields count here, so private fields marked
	/// SerializeField, which Unity serializes, are neither given defaults nor copied when an object
	/// is cloned.
	/// </summary>
	static bool Serialized(FieldInfo f) => !f.IsStatic && !f.IsInitOnly && !f.IsNotSerialized && !typeof(Delegate).IsAssignableFrom(f.FieldType)
		&& (IsEngineField(f) || f.IsPublic);
	static IEnumerable<FieldInfo> Fields(Type t) {
		for (; t != null && t != typeof(Object); t = t.BaseType)
			foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (Serialized(f)) yield return f;
	}
	// Unity's serialisation leaves no public string, array or list of a script null.
	internal static void InitSerialized(object c) {
		foreach (var f in Fields(c.GetType())) {
			if (IsEngineField(f) || f.GetValue(c) != null) continue;
			Type ft = f.FieldType;
			if (ft == typeof(string)) f.SetValue(c, "");
			else if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
			else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
			else if (ft.IsClass && ft.IsSerializable && !typeof(Object).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null) {
				object v = Activator.CreateInstance(ft); InitSerialized(v); f.SetValue(c, v);
			}
		}
	}
	internal static void ComponentAdded(Component c) {
		version++;
		if (c is MonoBehaviour mb) behaviours.Add(mb);
		// While a build is open (building above 0), Awake and OnEnable are put off until EndBuild
		// refreshes the roots; Unity runs them before AddComponent returns.
		if (building == 0) Refresh(c.go);
	}
	public static void BeginBuild() { building++; }
	public static void EndBuild() {
		if (--building > 0) return;
		foreach (var g in all.ToArray()) if (g.alive && g.tr.parentTr == null) Refresh(g);
	}
	internal static void ActivationChanged(GameObject g) { version++; if (building == 0) Refresh(g); }
	internal static void EnabledChanged(Behaviour b) { version++; if (building == 0 && b.go != null) RefreshComponent(b, b.go.activeInHierarchy); }
	static void Refresh(GameObject root) {
		foreach (var g in Descendants(root, true).ToArray()) {
			bool active = g.activeInHierarchy;
			foreach (var c in g.components.ToArray()) if (c) RefreshComponent(c, active && g.activeInHierarchy);
		}
	}
	static void RefreshComponent(Component c, bool active) {
		if (c is MonoBehaviour mb) {
			if (active && !mb.awoken) { mb.awoken = true; Messages.CallLifecycle(mb, "Awake"); }
			bool on = active && mb.enabledField && mb.go != null && mb.go.activeInHierarchy && mb.alive;
			if (on && !mb.onEnabled && mb.awoken) { mb.onEnabled = true; Messages.CallLifecycle(mb, "OnEnable"); }
			else if (!on && mb.onEnabled) { mb.onEnabled = false; Messages.CallLifecycle(mb, "OnDisable"); }
			if (!mb.go.activeInHierarchy) StopCoroutines(mb, x => true);
		} else if (c is IEngineComponent ec) ec.ActiveChanged(active && c.IsEnabled);
	}

	// ---- destroy ----
	internal static void ScheduleDestroy(Object o, float t) { destroys.Add(new KeyValuePair<Object, float>(o, Time.time + t)); }
	internal static void DestroyNow(Object o) {
		if (!o) return;
		version++;
		if (o is GameObject g) {
			foreach (var child in g.tr.children.ToArray()) DestroyNow(child.go);
			foreach (var c in g.components.ToArray()) DestroyComponent(c);
			g.tr.parentTr?.children.Remove(g.tr);
			g.tr.destroyed = true;
			g.destroyed = true;
			all.Remove(g);
		} else if (o is Transform tr) {
			DestroyNow(tr.go);
		} else if (o is Component c) {
			DestroyComponent(c);
			c.go.components.Remove(c);
		} else o.destroyed = true;
	}
	static void DestroyComponent(Component c) {
		if (c is Transform || !c) return;
		if (c is MonoBehaviour mb) {
			if (mb.onEnabled) { mb.onEnabled = false; Messages.CallLifecycle(mb, "OnDisable"); }
			if (mb.awoken) Messages.CallLifecycle(mb, "OnDestroy");
			StopCoroutines(mb, x => true); CancelInvokes(mb, null);
			behaviours.Remove(mb);
		} else if (c is IEngineComponent ec) ec.ActiveChanged(false);
		c.destroyed = true;
	}

	// ---- clone ----
	internal static Object Clone(Object original, Vector3? pos, Quaternion? rot, Transform parent) {
		if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
		GameObject src = original as GameObject ?? (original as Component)?.go;
		if (src == null) { var copy = (Object)Activator.CreateInstance(original.GetType(), true); CopyFields(original, copy, new Dictionary<object, object>()); copy.name = original.name; return copy; }
		var map = new Dictionary<object, object>();
		GameObject root = CloneTree(src, map);
		root.name = src.name + "(Clone)";
		foreach (var kv in map.ToArray()) if (kv.Key is Component c && !(c is Transform)) CopyFields(c, kv.Value, map);
		foreach (var kv in map.ToArray()) if (kv.Key is Transform t) { var ct = (Transform)kv.Value; ct.lpos = t.lpos; ct.lrot = t.lrot; ct.lscale = t.lscale; }
		root.tr.parentTr = null;
		if (parent != null) root.tr.SetParent(parent, false);
		if (pos.HasValue) root.tr.position = pos.Value;
		if (rot.HasValue) root.tr.rotation = rot.Value;
		foreach (var kv in map) if (kv.Value is GameObject g) Register(g);
		version++;
		foreach (var kv in map) if (kv.Value is MonoBehaviour mb) behaviours.Add(mb);
		// Likewise, inside a build a clone's Awake and OnEnable wait for EndBuild, whereas Unity
		// runs them before Instantiate returns for an active object.
		if (building == 0) Refresh(root);
		return original is Component oc ? (Object)map[oc] : root;
	}
	static GameObject CloneTree(GameObject src, Dictionary<object, object> map) {
		var g = new GameObject(src.name, true) { tag = src.tag, layer = src.layer, active = src.active };
		map[src] = g; map[src.tr] = g.tr;
		foreach (var c in src.components) {
			if (c is Transform || !c) continue;
			var copy = (Component)Activator.CreateInstance(c.GetType(), true);
			copy.go = g; copy.enabledField = c.enabledField;
			g.components.Add(copy); map[c] = copy;
		}
		foreach (var child in src.tr.children) {
			var cg = CloneTree(child.go, map);
			cg.tr.parentTr = g.tr; g.tr.children.Add(cg.tr);
		}
		return g;
	}
	static void CopyFields(object from, object to, Dictionary<object, object> map) {
		foreach (var f in Fields(from.GetType())) f.SetValue(to, CopyValue(f.GetValue(from), map));
	}
	static object CopyValue(object v, Dictionary<object, object> map) {
		if (v == null) return null;
		if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
		if (v is Array a) {
			var na = (Array)a.Clone();
			if (!a.GetType().GetElementType().IsValueType) for (int i = 0; i < na.Length; i++) na.SetValue(CopyValue(na.GetValue(i), map), i);
			return na;
		}
		Type t = v.GetType();
		if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
			var nl = (IList)Activator.CreateInstance(t);
			foreach (var e in (IList)v) nl.Add(CopyValue(e, map));
			return nl;
		}
		if (t.IsClass && t != typeof(string) && t.IsSerializable && t.GetConstructor(Type.EmptyTypes) != null && !(v is IEnumerable)) {
			object nv = Activator.CreateInstance(t); CopyFields(v, nv, map); return nv;
		}
		return v;
	}

	// ---- coroutines and invokes ----
	internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name) {
		if (routine == null) return null;
		if (!owner.go.activeInHierarchy) {
			Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
			return null;
		}
		var c = new Coroutine { owner = owner, methodName = name, routine = routine };
		c.stack.Push(routine);
		coroutines.Add(c);
		Advance(c);
		return c;
	}
	internal static Coroutine StartCoroutineByName(MonoBehaviour owner, string name, object value, bool hasValue) {
		var m = Messages.Pick(owner.GetType(), name, value, hasValue);
		if (m == null) { Debug.LogError("Coroutine '" + name + "' couldn't be started!"); return null; }
		if (!owner.go.activeInHierarchy) { StartCoroutine(owner, EmptyRoutine(), name); return null; }
		object r = Messages.Invoke(owner, m, m.GetParameters().Length == 1 ? new[] { value } : new object[0], false);
		return r is IEnumerator e ? StartCoroutine(owner, e, name) : null;
	}
	static IEnumerator EmptyRoutine() { yield break; }
	internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which) {
		foreach (var c in coroutines) if (c.owner == (object)owner && !c.done && which(c)) c.done = true;
	}
	static void Advance(Coroutine c) {
		while (!c.done) {
			if (!c.owner.alive || !c.owner.go.activeInHierarchy) { c.done = true; return; }
			IEnumerator top = c.stack.Peek();
			bool moved;
			try { moved = top.MoveNext(); }
			catch (Exception e) { Messages.LogException(e, c.owner, c.methodName ?? "coroutine"); c.done = true; return; }
			if (c.done) return;
			if (!moved) { c.stack.Pop(); if (c.stack.Count == 0) { c.done = true; return; } continue; }
			object y = top.Current;
			c.waitFor = y; c.yieldedFrame = Time.frameCount;
			if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
			if (y is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
			return;
		}
	}
	static bool Ready(Coroutine c, bool endOfFrame) {
		object y = c.waitFor;
		if (y is WaitForEndOfFrame) return endOfFrame;
		if (endOfFrame) return false;
		if (y is WaitForSeconds) return Time.time >= c.resumeAt - 1e-5f;
		if (y is Coroutine child) return child.done;
		return Time.frameCount > c.yieldedFrame;
	}
	static void RunCoroutines(bool endOfFrame) {
		foreach (var c in coroutines.ToArray()) if (!c.done && Ready(c, endOfFrame)) Advance(c);
		coroutines.RemoveAll(c => c.done);
	}
	internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat) {
		invokes.Add(new Invocation { owner = owner, method = method, at = Time.time + time, repeat = repeat });
	}
	internal static void CancelInvokes(MonoBehaviour owner, string method) {
		invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
	}
	internal static bool IsInvoking(MonoBehaviour owner, string method) => invokes.Any(i => i.owner == (object)owner && (method == null || i.method == method));
	static void RunInvokes() {
		foreach (var i in invokes.ToArray()) {
			if (!invokes.Contains(i) || Time.time < i.at - 1e-5f) continue;
			if (i.repeat > 0) i.at += i.repeat; else invokes.Remove(i);
			if (!i.owner.alive) { invokes.Remove(i); continue; }
			var m = Messages.Pick(i.owner.GetType(), i.method, null, false);
			if (m == null) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
			else Messages.Invoke(i.owner, m, new object[0], false);
		}
	}

	// ---- frame loop ----
	static IEnumerable<MonoBehaviour> Live() => behaviours.ToArray().Where(b => b.alive && b.onEnabled);
	static void RunStarts() {
		foreach (var b in behaviours.ToArray())
			if (b.alive && !b.started && b.awoken && b.onEnabled) { b.started = true; Messages.CallLifecycle(b, "Start"); }
	}
	static void Broadcast(string message) {
		foreach (var b in Live()) if (b.started && b.onEnabled && Messages.Has(b.GetType(), message)) Messages.CallLifecycle(b, message);
	}
	public static void Step() {
		Time.Advance();
		Physics.tick++;
		RunStarts();
		fixedAccum += Time.deltaTime;
		while (fixedAccum >= Time.fixedDeltaTime - 1e-6f) {
			fixedAccum -= Time.fixedDeltaTime;
			Time.fixedTime += Time.fixedDeltaTime;
			Broadcast("FixedUpdate");
			Physics.Step(Time.fixedDeltaTime);
			RunStarts();
		}
		Input.MouseEvents();
		RunStarts();
		Broadcast("Update");
		foreach (var e in Live<IEngineComponent>())
			if (((Component)e).alive && ((Component)e).IsEnabled && ((Component)e).go.activeInHierarchy) e.Tick();
		RunInvokes();
		RunCoroutines(false);
		Broadcast("LateUpdate");
		Renderer.UpdateVisibility();
		GUI.BeginFrame();
		Broadcast("OnGUI");
		GUI.EndFrame();
		RunCoroutines(true);
		foreach (var d in destroys.ToArray()) if (Time.time >= d.Value - 1e-5f) { destroys.Remove(d); DestroyNow(d.Key); }
		if (pendingLoad != null) { string s = pendingLoad; pendingLoad = null; LoadScene(s, pendingAdditive); }
		Input.EndFrame();
	}
	/// <summary>
	/// Always 60 steps per second, rounded: RunSeconds(0.5) runs 30 steps. Unity's frame rate is
	/// not fixed.
	/// </summary>
	public static void RunSeconds(float seconds) { int n = Mathf.RoundToInt(seconds * 60f); for (int i = 0; i < n; i++) Step(); }

	// ---- scenes ----
	// Makes an object a prefab: an inactive template, kept across loads, that Instantiate copies.
	public static GameObject Template(GameObject g) { g.template = true; version++; return g; }
	public static void AddScene(string name, Action build) { Scenes.Add(new KeyValuePair<string, Action>(name, build)); }
	internal static void RequestLoad(string name, bool additive) {
		if (!Scenes.Any(s => s.Key == name)) { Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings."); return; }
		pendingLoad = name; pendingAdditive = additive;
	}
	internal static string SceneName(int index) => index >= 0 && index < Scenes.Count ? Scenes[index].Key : null;
	public static void LoadScene(string name, bool additive = false) {
		var scene = Scenes.First(s => s.Key == name);
		if (!additive) {
			foreach (var g in all.ToArray()) if (g.alive && g.tr.parentTr == null && !g.persistent && !g.template) DestroyNow(g);
			destroys.Clear();
			CurrentScene = name;
			Time.timeSinceLevelLoad = 0;
		}
		Log("scene", name);
		BeginBuild();
		try { scene.Value(); } finally { EndBuild(); }
	}

	// ---- reset for a new run ----
	public static void Reset(int seed = 0) {
		foreach (var g in all.ToArray()) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
		all.Clear(); behaviours.Clear(); version++; coroutines.Clear(); invokes.Clear(); destroys.Clear();
		building = 0; pendingLoad = null; CurrentScene = ""; QuitRequested = false; fixedAccum = 0;
		UnityEngine.Random.InitState(seed);
		Time.ResetClock(); Input.ResetState(); GUI.ResetState(); Physics.ResetState();
		AudioListener.volume = 1; AudioListener.pause = false;
		Cursor.visible = true; Cursor.lockState = CursorLockMode.None;
		Screen.ResetState(); PlayerPrefs.Reload();
	}
}

// Engine components that take part in the frame (audio, agents) or react to being switched on or off.
internal interface IEngineComponent { void ActiveChanged(bool on); void Tick(); }

public static class Messages {
	static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();
	internal static MethodInfo[] Candidates(Type t, string name) {
		if (cache.TryGetValue((t, name), out var found)) return found;
		var list = new List<MethodInfo>();
		for (Type x = t; x != null && x != typeof(MonoBehaviour) && x != typeof(object); x = x.BaseType)
			foreach (var m in x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition && !list.Any(l => l.GetBaseDefinition() == m.GetBaseDefinition() && Same(l, m))) list.Add(m);
		return cache[(t, name)] = list.ToArray();
	}
	static bool Same(MethodInfo a, MethodInfo b) => a.GetParameters().Select(p => p.ParameterType).SequenceEqual(b.GetParameters().Select(p => p.ParameterType));
	internal static bool Has(Type t, string name) => Candidates(t, name).Length > 0;
	internal static MethodInfo Pick(Type t, string name, object value, bool hasValue) {
		var c = Candidates(t, name);
		if (hasValue) {
			foreach (var m in c) { var p = m.GetParameters(); if (p.Length == 1 && (value == null ? !p[0].ParameterType.IsValueType : p[0].ParameterType.IsInstanceOfType(value))) return m; }
			foreach (var m in c) if (m.GetParameters().Length == 0) return m;
			foreach (var m in c) if (m.GetParameters().Length == 1 && value != null && Convertible(value, m.GetParameters()[0].ParameterType)) return m;
			return null;
		}
		foreach (var m in c) if (m.GetParameters().Length == 0) return m;
		return c.FirstOrDefault();
	}
	static bool Convertible(object v, Type t) => v is IConvertible && (t.IsPrimitive || t.IsEnum);
	static object[] Args(MethodInfo m, object value) {
		var p = m.GetParameters();
		if (p.Length == 0) return new object[0];
		Type t = p[0].ParameterType;
		if (value == null) return new[] { t.IsValueType ? Activator.CreateInstance(t) : null };
		if (!t.IsInstanceOfType(value)) value = t.IsEnum ? Enum.ToObject(t, value) : Convert.ChangeType(value, t);
		return new[] { value };
	}
	internal static object Invoke(MonoBehaviour target, MethodInfo m, object[] args, bool startIfCoroutine) {
		try {
			object r = m.Invoke(target, args);
			if (startIfCoroutine && r is IEnumerator e) World.StartCoroutine(target, e, m.Name);
			return r;
		} catch (TargetInvocationException e) { LogException(e.InnerException ?? e, target, m.Name); }
		catch (Exception e) { LogException(e, target, m.Name); }
		return null;
	}
	internal static void LogException(Exception e, MonoBehaviour where, string method) {
		string frame = e.StackTrace?.Split('\n').Select(s => s.Trim()).FirstOrDefault(s => s.Length > 0) ?? "";
		World.Log("exception", e.GetType().Name + ": " + e.Message + " (in " + where?.GetType().Name + "." + method + ") " + frame);
	}
	internal static void CallLifecycle(MonoBehaviour b, string name) {
		var m = Pick(b.GetType(), name, null, false);
		if (m != null && m.GetParameters().Length == 0) Invoke(b, m, new object[0], true);
	}
	internal static void Send(GameObject[] targets, string name, object value, bool hasValue, SendMessageOptions options) {
		bool received = false;
		foreach (var g in targets) {
			if (!g || !g.activeInHierarchy) continue;
			foreach (var c in g.components.ToArray()) {
				if (!(c is MonoBehaviour mb) || !mb.alive) continue;
				var m = Pick(mb.GetType(), name, value, hasValue);
				if (m == null) continue;
				received = true;
				if (!hasValue && m.GetParameters().Length == 1) { Debug.LogError("Failed to call function " + name + " of class " + mb.GetType().Name + ": calling with no parameters but the function requires 1."); continue; }
				Invoke(mb, m, Args(m, value), true);
			}
		}
		if (!received && options == SendMessageOptions.RequireReceiver)
			Debug.LogError("SendMessage " + name + " has no receiver!");
	}
}
}
