// Stand-in for the Unity engine (not Unity's code): rendering is state only. Cameras project points,
// renderers hold their materials and know whether the main camera sees them; lights, particles,
// animations and the rest keep their values.
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine.Rendering { public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly } }

namespace UnityEngine {

public static class StaticBatchingUtility { public static void Combine(GameObject root) { } }

public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }
[Flags] public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2 }
public enum RenderingPath { UsePlayerSettings = -1, VertexLit, Forward, DeferredLighting }

public class Camera : Behaviour {
	public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, depth, orthographicSize = 5f;
	public bool orthographic, useOcclusionCulling = true, hdr;
	public int cullingMask = -1;
	public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
	public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0);
	public Rect rect = new Rect(0, 0, 1, 1);
	public DepthTextureMode depthTextureMode;
	public RenderingPath renderingPath = RenderingPath.UsePlayerSettings;
	public RenderTexture targetTexture;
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
	public static Camera current => main;
	public static Camera[] allCameras => World.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Camera>()).Where(c => c.enabled).ToArray();
	public float aspect => pixelWidth / (float)Mathf.Max(1, pixelHeight);
	public int pixelWidth => Mathf.RoundToInt(Screen.width * rect.width);
	public int pixelHeight => Mathf.RoundToInt(Screen.height * rect.height);
	public Rect pixelRect => new Rect(rect.x * Screen.width, rect.y * Screen.height, pixelWidth, pixelHeight);
	float HalfHeight(float z) => orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * z;
	public Vector3 WorldToScreenPoint(Vector3 p) {
		Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
		float hh = HalfHeight(l.z); if (Mathf.Abs(hh) < 1e-6f) hh = 1e-6f;
		return new Vector3((l.x / (hh * aspect) + 1) * 0.5f * pixelWidth + pixelRect.x, (l.y / hh + 1) * 0.5f * pixelHeight + pixelRect.y, l.z);
	}
	public Vector3 WorldToViewportPoint(Vector3 p) { Vector3 s = WorldToScreenPoint(p); return new Vector3((s.x - pixelRect.x) / pixelWidth, (s.y - pixelRect.y) / pixelHeight, s.z); }
	public Vector3 ScreenToWorldPoint(Vector3 s) {
		float hh = HalfHeight(s.z);
		Vector3 l = new Vector3(((s.x - pixelRect.x) / pixelWidth * 2 - 1) * hh * aspect, ((s.y - pixelRect.y) / pixelHeight * 2 - 1) * hh, s.z);
		return transform.position + transform.rotation * l;
	}
	public Vector3 ViewportToWorldPoint(Vector3 v) => ScreenToWorldPoint(new Vector3(v.x * pixelWidth + pixelRect.x, v.y * pixelHeight + pixelRect.y, v.z));
	public Vector3 ScreenToViewportPoint(Vector3 s) => new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
	public Vector3 ViewportToScreenPoint(Vector3 v) => new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
	public Ray ScreenPointToRay(Vector3 s) {
		Vector3 a = ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane)), b = ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane + 1));
		return new Ray(a, b - a);
	}
	public Ray ViewportPointToRay(Vector3 v) => ScreenPointToRay(ViewportToScreenPoint(v));
	public void Render() { }
	public void ResetAspect() { }
}

public class RenderTexture : Texture { public RenderTexture(int w, int h, int d) { width = w; height = h; } }

public class Renderer : Component {
	[NonSerialized] Material[] mats = new Material[0];
	[NonSerialized] bool instanced;
	[NonSerialized] internal bool wasVisible;
	Material[] shared = new Material[0];
	public bool enabled { get => enabledField; set => enabledField = value; }
	internal override bool IsEnabled => enabledField;
	public bool receiveShadows = true, castShadows = true;
	public UnityEngine.Rendering.ShadowCastingMode shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
	public int sortingOrder, lightmapIndex = -1;
	public string sortingLayerName = "Default";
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
	public Bounds bounds { get { var c = GetComponent<Collider>(); return c ? c.bounds : new Bounds(transform.position, transform.lossyScale); } }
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
public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh; }
public class ParticleRenderer : Renderer { }
public class TrailRenderer : Renderer { public float time = 5, startWidth = 1, endWidth = 1; }
public class LineRenderer : Renderer {
	public bool useWorldSpace = true;
	public float startWidth = 1, endWidth = 1;
	public Color startColor = Color.white, endColor = Color.white;
	[NonSerialized] List<Vector3> points = new List<Vector3>();
	public int positionCount { get => points.Count; set => SetVertexCount(value); }
	public void SetVertexCount(int n) { while (points.Count < n) points.Add(Vector3.zero); if (points.Count > n) points.RemoveRange(n, points.Count - n); }
	public void SetPosition(int i, Vector3 p) { points[i] = p; }
	public Vector3 GetPosition(int i) => points[i];
	public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
	public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
}
public class MeshFilter : Component { public Mesh mesh, sharedMesh; }

public class Shader : Object {
	public static Shader Find(string name) => new Shader { name = name };
	public static void SetGlobalFloat(string name, float value) { }
	public static void SetGlobalColor(string name, Color value) { }
}

public class Material : Object {
	public Shader shader;
	public int renderQueue = 2000;
	[NonSerialized] readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
	[NonSerialized] readonly Dictionary<string, float> floats = new Dictionary<string, float>();
	[NonSerialized] readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
	[NonSerialized] readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>(), scales = new Dictionary<string, Vector2>();
	public Material(Shader shader) { this.shader = shader; colors["_Color"] = Color.white; name = shader ? shader.name : "Material"; }
	public Material(Material source) {
		name = source.name; shader = source.shader; renderQueue = source.renderQueue;
		foreach (var kv in source.colors) colors[kv.Key] = kv.Value;
		foreach (var kv in source.floats) floats[kv.Key] = kv.Value;
		foreach (var kv in source.textures) textures[kv.Key] = kv.Value;
		foreach (var kv in source.offsets) offsets[kv.Key] = kv.Value;
		foreach (var kv in source.scales) scales[kv.Key] = kv.Value;
	}
	public Material(string name) : this((Shader)null) { this.name = name; }
	public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
	public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
	public Vector2 mainTextureOffset { get => GetTextureOffset("_MainTex"); set => SetTextureOffset("_MainTex", value); }
	public Vector2 mainTextureScale { get => GetTextureScale("_MainTex"); set => SetTextureScale("_MainTex", value); }
	public Color GetColor(string n) => colors.TryGetValue(n, out Color c) ? c : Color.clear;
	public void SetColor(string n, Color c) { colors[n] = c; }
	public float GetFloat(string n) => floats.TryGetValue(n, out float f) ? f : 0;
	public void SetFloat(string n, float f) { floats[n] = f; }
	public void SetInt(string n, int i) { floats[n] = i; }
	public void SetVector(string n, Vector4 v) { colors[n] = new Color(v.x, v.y, v.z, v.w); }
	public Texture GetTexture(string n) => textures.TryGetValue(n, out Texture t) ? t : null;
	public void SetTexture(string n, Texture t) { textures[n] = t; }
	public Vector2 GetTextureOffset(string n) => offsets.TryGetValue(n, out Vector2 v) ? v : Vector2.zero;
	public void SetTextureOffset(string n, Vector2 v) { offsets[n] = v; }
	public Vector2 GetTextureScale(string n) => scales.TryGetValue(n, out Vector2 v) ? v : Vector2.one;
	public void SetTextureScale(string n, Vector2 v) { scales[n] = v; }
	public bool HasProperty(string n) => colors.ContainsKey(n) || floats.ContainsKey(n) || textures.ContainsKey(n) || n == "_Color" || n == "_MainTex";
	public void EnableKeyword(string k) { }
	public void DisableKeyword(string k) { }
	public void CopyPropertiesFromMaterial(Material m) { foreach (var kv in m.colors) colors[kv.Key] = kv.Value; foreach (var kv in m.floats) floats[kv.Key] = kv.Value; }
}

public struct Vector4 {
	public float x, y, z, w;
	public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	public static implicit operator Vector4(Vector3 v) => new Vector4(v.x, v.y, v.z, 0);
	public static implicit operator Vector4(Color c) => new Vector4(c.r, c.g, c.b, c.a);
}

public enum TextureWrapMode { Repeat, Clamp }
public enum FilterMode { Point, Bilinear, Trilinear }
public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
public class Texture : Object {
	public int width = 64, height = 64;
	public TextureWrapMode wrapMode;
	public FilterMode filterMode = FilterMode.Bilinear;
	public int anisoLevel = 1;
}
public class Texture2D : Texture {
	[NonSerialized] Color[] pixels;
	public Texture2D(int width, int height) { this.width = width; this.height = height; }
	public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
	public void SetPixel(int x, int y, Color c) { P()[y * width + x] = c; }
	public Color GetPixel(int x, int y) => P()[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];
	Color[] P() => pixels ?? (pixels = new Color[width * height]);
	public void Apply() { }
}
public class MovieTexture : Texture { public bool isPlaying, loop; public void Play() { isPlaying = true; } public void Stop() { isPlaying = false; } public void Pause() { isPlaying = false; } }
public class Sprite : Object { }
public class Cubemap : Texture { }

public enum LightType { Spot = 0, Directional = 1, Point = 2, Area = 3 }
public enum LightShadows { None, Hard, Soft }
public enum LightRenderMode { Auto, ForcePixel, ForceVertex }
public class Light : Behaviour {
	public LightType type = LightType.Point;
	public Color color = Color.white;
	public float intensity = 1, range = 10, spotAngle = 30, shadowStrength = 1, bounceIntensity = 1;
	public int cullingMask = -1;
	public LightShadows shadows;
	public LightRenderMode renderMode;
	public Flare flare;
	public Texture cookie;
}
public class Flare : Object { }
public class LensFlare : Behaviour { public float brightness = 1; public Color color = Color.white; public Flare flare; }
public class FlareLayer : Behaviour { }
public class GUILayer : Behaviour { }
public class Skybox : Behaviour { public Material material; }
public class Halo : Behaviour { }
public class Cloth : Component { public bool enabled { get => enabledField; set => enabledField = value; } internal override bool IsEnabled => enabledField; }
public class LODGroup : Component { public bool enabled { get => enabledField; set => enabledField = value; } }
public class OcclusionArea : Component { }

public class Projector : Behaviour {
	public Material material;
	public float fieldOfView = 60, nearClipPlane = 0.1f, farClipPlane = 100, orthographicSize = 10, aspectRatio = 1;
	public bool orthographic;
	public int ignoreLayers;
}

public class ParticleSystem : Component, IEngineComponent {
	public float emissionRate = 10, startSize = 1, startSpeed = 5, startLifetime = 5, duration = 5, playbackSpeed = 1, startDelay, gravityModifier;
	public Color startColor = Color.white;
	public bool loop = true, playOnAwake = true, enableEmission = true;
	public int maxParticles = 1000;
	[NonSerialized] bool playing, wasOn;
	[NonSerialized] float t;
	[NonSerialized] int emitted;
	public bool isPlaying => playing;
	public bool isStopped => !playing;
	public bool isPaused => false;
	public int particleCount => emitted;
	public float time { get => t; set => t = value; }
	public void Play() { Play(true); }
	public void Play(bool withChildren) { playing = true; t = 0; if (withChildren) foreach (var c in GetComponentsInChildren<ParticleSystem>()) if (c != this) c.Play(false); }
	public void Stop() { Stop(true); }
	public void Stop(bool withChildren) { playing = false; if (withChildren) foreach (var c in GetComponentsInChildren<ParticleSystem>()) if (c != this) c.Stop(false); }
	public void Pause() { playing = false; }
	public void Clear() { emitted = 0; }
	public void Emit(int count) { emitted += count; }
	public void Simulate(float time) { t += time; }
	void IEngineComponent.ActiveChanged(bool on) { if (on && !wasOn && playOnAwake) Play(false); wasOn = on; }
	void IEngineComponent.Tick() {
		if (!playing) return;
		t += Time.deltaTime;
		if (enableEmission) emitted = Mathf.Min(maxParticles, emitted + Mathf.RoundToInt(emissionRate * Time.deltaTime));
		if (!loop && t >= duration) playing = false;
	}
}

public class ParticleEmitter : Component {
	public bool emit = true, useWorldSpace = true;
	public float minSize = 0.1f, maxSize = 0.1f, minEnergy = 3, maxEnergy = 3, minEmission = 50, maxEmission = 50, emitterVelocityScale = 0.05f;
	public Vector3 worldVelocity, localVelocity, rndVelocity;
	public bool enabled { get => enabledField; set => enabledField = value; }
	internal override bool IsEnabled => enabledField;
	[NonSerialized] int count;
	public int particleCount => count;
	public void Emit() { count += Mathf.RoundToInt(Random.Range(minEmission, maxEmission)); }
	public void Emit(int n) { count += n; }
	public void ClearParticles() { count = 0; }
}
public class ParticleAnimator : Component { public bool autodestruct; }

public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }
public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
public class AnimationClip : Object {
	public float length = 1f;
	public WrapMode wrapMode;
	public AnimationClip() { }
	public AnimationClip(string name, float length) { this.name = name; this.length = length; }
}
public class AnimationState {
	public AnimationClip clip; public string name; public float speed = 1, time, weight = 1; public bool enabled; public WrapMode wrapMode;
	public float length => clip ? clip.length : 0;
	public float normalizedTime { get => length > 0 ? time / length : 0; set => time = value * length; }
}
public class Animation : Behaviour, IEngineComponent {
	public AnimationClip clip;
	public AnimationClip[] clips = new AnimationClip[0];
	public bool playAutomatically = true;
	public WrapMode wrapMode;
	[NonSerialized] AnimationState current;
	[NonSerialized] Dictionary<string, AnimationState> states;
	[NonSerialized] bool wasOn;
	Dictionary<string, AnimationState> States() {
		if (states != null) return states;
		states = new Dictionary<string, AnimationState>();
		foreach (var c in clips.Concat(new[] { clip }).Where(c => c)) states[c.name] = new AnimationState { clip = c, name = c.name, wrapMode = c.wrapMode };
		return states;
	}
	public AnimationState this[string name] => States().TryGetValue(name, out var s) ? s : null;
	public bool isPlaying => current != null && current.enabled;
	public bool IsPlaying(string name) => isPlaying && current.name == name;
	public bool Play() => clip && Play(clip.name);
	public bool Play(PlayMode mode) => Play();
	public bool Play(string name) => Play(name, PlayMode.StopSameLayer);
	public bool Play(string name, PlayMode mode) {
		var s = this[name];
		if (s == null) return false;
		if (current != null && current != s) current.enabled = false;
		current = s; s.enabled = true; s.time = 0;
		return true;
	}
	public void CrossFade(string name) { Play(name); }
	public void Blend(string name) { Play(name); }
	public void CrossFade(string name, float fade) { Play(name); }
	public void Stop() { if (current != null) current.enabled = false; current = null; }
	public void Stop(string name) { if (current != null && current.name == name) Stop(); }
	public void Rewind() { if (current != null) current.time = 0; }
	public void Sample() { }
	public void AddClip(AnimationClip c, string name) { States()[name] = new AnimationState { clip = c, name = name }; }
	void IEngineComponent.ActiveChanged(bool on) { if (on && !wasOn && playAutomatically && clip) Play(); wasOn = on; }
	void IEngineComponent.Tick() {
		if (!isPlaying) return;
		current.time += Time.deltaTime * current.speed;
		WrapMode w = current.wrapMode != WrapMode.Default ? current.wrapMode : wrapMode;
		if (current.time >= current.length && w != WrapMode.Loop && w != WrapMode.PingPong && w != WrapMode.ClampForever) Stop();
	}
}

public class RuntimeAnimatorController : Object { }
public class Animator : Behaviour {
	public float speed = 1;
	public bool applyRootMotion;
	public RuntimeAnimatorController runtimeAnimatorController;
	[NonSerialized] readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
	[NonSerialized] public string playing;
	public void SetFloat(string n, float v) { parameters[n] = v; }
	public float GetFloat(string n) => parameters.TryGetValue(n, out object v) && v is float f ? f : 0;
	public void SetBool(string n, bool v) { parameters[n] = v; }
	public bool GetBool(string n) => parameters.TryGetValue(n, out object v) && v is bool b && b;
	public void SetInteger(string n, int v) { parameters[n] = v; }
	public int GetInteger(string n) => parameters.TryGetValue(n, out object v) && v is int i ? i : 0;
	public void SetTrigger(string n) { parameters[n] = true; }
	public void ResetTrigger(string n) { parameters.Remove(n); }
	public void Play(string state) { playing = state; }
	public void Play(string state, int layer) { playing = state; }
}
}
