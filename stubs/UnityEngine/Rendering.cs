// Stand-in for the Unity engine (not Unity's code): rendering is state only. Cameras project points,
// renderers hold their materials and know whether the main camera sees them; animations play their clips and
// send their events; lights, particles and the rest keep their values.
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine.Rendering { public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly } }

namespace UnityEngine {

/// <summary>
/// This does nothing in this stub, whereas Unity merges the static meshes under root into combined
/// batches for drawing.
/// </summary>
public static class StaticBatchingUtility { public static void Combine(GameObject root) { } }

public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

public class Camera : Behaviour {
	public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, depth;
	public bool useOcclusionCulling = true;
	public int cullingMask = -1;
	public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
	public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0);
	public float[] layerCullDistances = new float[32];
	static int mainVersion = -1;
	static Camera mainCamera;
	public static Camera main {
		get {
			if (mainVersion != World.version || !mainCamera || mainCamera.tag != "MainCamera") {
				mainCamera = World.Live<Camera>().FirstOrDefault(c => c && c.enabled && c.tag == "MainCamera");
				mainVersion = World.version;
			}
			return mainCamera;
		}
	}
	float Aspect => Screen.width / (float)Mathf.Max(1, Screen.height);
	float HalfHeight(float z) => Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * z;
	public Vector3 WorldToScreenPoint(Vector3 p) {
		Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
		float hh = HalfHeight(l.z); if (Mathf.Abs(hh) < 1e-6f) hh = 1e-6f;
		return new Vector3((l.x / (hh * Aspect) + 1) * 0.5f * Screen.width, (l.y / hh + 1) * 0.5f * Screen.height, l.z);
	}
	public Vector3 ScreenToWorldPoint(Vector3 s) {
		float hh = HalfHeight(s.z);
		Vector3 l = new Vector3((s.x / Screen.width * 2 - 1) * hh * Aspect, (s.y / Screen.height * 2 - 1) * hh, s.z);
		return transform.position + transform.rotation * l;
	}
	public Ray ScreenPointToRay(Vector3 s) {
		Vector3 a = ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane)), b = ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane + 1));
		return new Ray(a, b - a);
	}
}

public class Renderer : Component {
	[NonSerialized] Material[] mats = new Material[0];
	[NonSerialized] bool instanced;
	[NonSerialized] internal bool wasVisible;
	Material[] shared = new Material[0];
	public bool enabled { get => enabledField; set => enabledField = value; }
	internal override bool IsEnabled => enabledField;
	public UnityEngine.Rendering.ShadowCastingMode shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
	// The shared materials are the scene's; the first use of material(s) makes this renderer's own copies.
	Material[] Instances() {
		if (!instanced) { mats = shared.Select(m => m ? new Material(m) : m).ToArray(); instanced = true; }
		return mats;
	}
	public Material sharedMaterial { get => instanced ? mats.FirstOrDefault() : shared.FirstOrDefault(); set => sharedMaterials = new[] { value }; }
	public Material[] sharedMaterials { get => (Material[])(instanced ? mats : shared).Clone(); set { shared = (Material[])value.Clone(); mats = shared; instanced = true; } }
	public Material material {
		get { var m = Instances(); if (m.Length == 0) { mats = new[] { new Material((Shader)null) { name = name } }; m = mats; } return m[0]; }
		set { Instances(); if (mats.Length == 0) mats = new[] { value }; else mats[0] = value; }
	}
	public Material[] materials { get => (Material[])Instances().Clone(); set { mats = (Material[])value.Clone(); instanced = true; } }
	/// <summary>
	/// In this stub only the main camera counts, and only whether the renderer's position lies in
	/// front of it; Unity reports true when any camera, the scene view included, sees the
	/// renderer's bounds.
	/// </summary>
	public bool isVisible {
		get {
			if (!enabledField || !go.activeInHierarchy) return false;
			Camera cam = Camera.main;
			return cam != null && Vector3.Dot(transform.position - cam.transform.position, cam.transform.forward) > 0;
		}
	}
	internal static void UpdateVisibility() {
		foreach (var r in World.Live<Renderer>().ToArray()) {
			bool v = r.isVisible;
			if (v == r.wasVisible) continue;
			r.wasVisible = v;
			if (r.go.activeInHierarchy) r.go.SendMessage(v ? "OnBecameVisible" : "OnBecameInvisible", SendMessageOptions.DontRequireReceiver);
		}
	}
}
public class MeshRenderer : Renderer { }
public class ParticleRenderer : Renderer { }
public class LineRenderer : Renderer {
	public bool useWorldSpace = true;
	[NonSerialized] List<Vector3> points = new List<Vector3>();
	public void SetVertexCount(int n) { while (points.Count < n) points.Add(Vector3.zero); if (points.Count > n) points.RemoveRange(n, points.Count - n); }
	public void SetPosition(int i, Vector3 p) { points[i] = p; }
}

public class Shader : Object {
	/// <summary>
	/// Any name yields a new shader in this stub, unlike Unity, which returns null when no shader
	/// of that name is found.
	/// </summary>
	public static Shader Find(string name) => new Shader { name = name };
}

public class Material : Object {
	public Shader shader;
	[NonSerialized] readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
	[NonSerialized] readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
	[NonSerialized] readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
	public Material(Shader shader) { this.shader = shader; colors["_Color"] = Color.white; name = shader ? shader.name : "Material"; }
	public Material(Material source) {
		name = source.name; shader = source.shader;
		foreach (var kv in source.colors) colors[kv.Key] = kv.Value;
		foreach (var kv in source.textures) textures[kv.Key] = kv.Value;
		foreach (var kv in source.offsets) offsets[kv.Key] = kv.Value;
	}
	public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
	public Texture mainTexture { get => textures.TryGetValue("_MainTex", out Texture t) ? t : null; set => textures["_MainTex"] = value; }
	public Vector2 mainTextureOffset { get => offsets.TryGetValue("_MainTex", out Vector2 v) ? v : Vector2.zero; set => offsets["_MainTex"] = value; }
	public Color GetColor(string n) => colors.TryGetValue(n, out Color c) ? c : Color.clear;
	public void SetColor(string n, Color c) { colors[n] = c; }
}

public class Texture : Object {
	public int width = 64, height = 64;
}
public class Texture2D : Texture {
	public Texture2D(int width, int height) { this.width = width; this.height = height; }
}

public enum LightType { Spot = 0, Directional = 1, Point = 2, Area = 3 }
public class Light : Behaviour {
	public LightType type = LightType.Point;
	public Color color = Color.white;
	public float intensity = 1, range = 10;
	public int cullingMask = -1;
	public Flare flare;
}
public class Flare : Object { }
public class FlareLayer : Behaviour { }
public class GUILayer : Behaviour { }
public class Cloth : Component { public bool enabled { get => enabledField; set => enabledField = value; } internal override bool IsEnabled => enabledField; }
public class Projector : Behaviour { }

/// <summary>
/// No particles are simulated or emitted in this stub, since Tick is empty and only the playing
/// flag changes, unlike Unity, where a playing system spawns and updates particles.
/// </summary>
public class ParticleSystem : Component, IEngineComponent {
	public float emissionRate = 10;
	public bool playOnAwake = true;
	[NonSerialized] bool playing, wasOn;
	public bool isPlaying => playing;
	public void Play() { playing = true; foreach (var c in GetComponentsInChildren<ParticleSystem>()) c.playing = true; }
	public void Stop() { playing = false; foreach (var c in GetComponentsInChildren<ParticleSystem>()) c.playing = false; }
	void IEngineComponent.ActiveChanged(bool on) { if (on && !wasOn && playOnAwake) playing = true; wasOn = on; }
	void IEngineComponent.Tick() { }
}

public class ParticleEmitter : Component {
	public bool emit = true;
	public float minSize = 0.1f, maxSize = 0.1f, minEmission = 50, maxEmission = 50;
	public bool enabled { get => enabledField; set => enabledField = value; }
	internal override bool IsEnabled => enabledField;
}

public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }
public class AnimationEvent { public float time; public string functionName = ""; }
public class AnimationClip : Object {
	public float length = 1f;
	public WrapMode wrapMode;
	[NonSerialized] internal readonly List<AnimationEvent> events = new List<AnimationEvent>();
	public AnimationClip(string name, float length) { this.name = name; this.length = length; }
	public void AddEvent(AnimationEvent e) { events.Add(e); }
}
public class AnimationState {
	public AnimationClip clip; public string name; public float speed = 1, time; public bool enabled;
	public float length => clip ? clip.length : 0;
}
public class Animation : Behaviour, IEngineComponent {
	public AnimationClip clip;
	public AnimationClip[] clips = new AnimationClip[0];
	public bool playAutomatically = true;
	[NonSerialized] AnimationState current;
	[NonSerialized] Dictionary<string, AnimationState> states;
	[NonSerialized] bool wasOn;
	Dictionary<string, AnimationState> States() {
		if (states != null) return states;
		states = new Dictionary<string, AnimationState>();
		foreach (var c in clips.Concat(new[] { clip }).Where(c => c)) states[c.name] = new AnimationState { clip = c, name = c.name };
		return states;
	}
	public AnimationState this[string name] => States().TryGetValue(name, out var s) ? s : null;
	public bool isPlaying => current != null && current.enabled;
	public bool IsPlaying(string name) => isPlaying && current.name == name;
	public bool Play() => clip && Play(clip.name);
	// Plays from the state's time: a stop rewinds it, so a state set to its end with a negative speed plays backwards.
	public bool Play(string name) {
		var s = this[name];
		if (s == null) return false;
		if (current != null && current != s) Rewind(current);
		current = s; s.enabled = true;
		return true;
	}
	public void Blend(string name) { Play(name); }
	public void Stop() { if (current != null) Rewind(current); current = null; }
	public void Stop(string name) { if (IsPlaying(name)) Stop(); }
	static void Rewind(AnimationState s) { s.enabled = false; s.time = 0; }
	void IEngineComponent.ActiveChanged(bool on) { if (on && !wasOn && playAutomatically && clip) Play(); wasOn = on; }
	void IEngineComponent.Tick() {
		if (!isPlaying) return;
		var s = current; float from = s.time;
		s.time += Time.deltaTime * s.speed;
		// an event whose time the clip passes this frame is sent to the animated object
		foreach (var e in s.clip.events)
			if (s.speed >= 0 ? from < e.time && e.time <= s.time : s.time <= e.time && e.time < from) go.SendMessage(e.functionName);
		if (current != s) return;
		if (current.clip.wrapMode == WrapMode.Loop) current.time = Mathf.Repeat(current.time, Mathf.Max(current.length, 1e-3f));
		else if (current.speed >= 0 ? current.time >= current.length : current.time <= 0) Stop();
	}
}

public class Animator : Behaviour {
	[NonSerialized] readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
	/// <summary>
	/// Values are only stored in this stub, whereas Unity passes them to the controller's state
	/// machine to drive transitions and blending.
	/// </summary>
	public void SetFloat(string n, float v) { parameters[n] = v; }
}
}
