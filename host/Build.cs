// Helpers for the scene builders: objects, components with their inspector values, prefabs and the
// blank placeholders that stand in for the art (clips, textures, materials, fonts).
using System;
using UnityEngine;
using StandIn;

public static class B {
	public static GameObject Obj(string name, Transform parent = null, Vector3? pos = null, string tag = null, int layer = 0) {
		var g = new GameObject(name);
		if (parent != null) g.transform.SetParent(parent, false);
		if (pos.HasValue) g.transform.localPosition = pos.Value;
		if (tag != null) g.tag = tag;
		g.layer = layer;
		return g;
	}
	public static T Add<T>(this GameObject g, Action<T> init = null) where T : Component {
		T c = g.AddComponent<T>();
		init?.Invoke(c);
		return c;
	}
	// A GUIText at a viewport point.
	public static GUIText Text(string name, string text, float x, float y, Transform parent = null, int fontSize = 0) {
		var g = Obj(name, parent, new Vector3(x, y, 0));
		return g.Add<GUIText>(t => { t.text = text; t.fontSize = fontSize; });
	}
	public static GameObject Prefab(string name) => World.Template(new GameObject(name));
	public static AudioClip Clip(string name, float length = 1f) => new AudioClip(name, length);
	public static Texture2D Tex(string name) => new Texture2D(64, 64) { name = name };
	public static Material Mat(string name) => new Material((Shader)null) { name = name };
	public static Font Font(string name) => new Font(name);
	public static BoxCollider Box(this GameObject g, Vector3 size, bool trigger = false) =>
		g.Add<BoxCollider>(c => { c.size = size; c.isTrigger = trigger; });
}
