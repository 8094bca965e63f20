// Stand-in for the Unity engine (not Unity's code): what the host program uses to play Unity's part —
// input it feeds, and the text it prints of the screen and of an object.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace StandIn {

public static class HostInput {
	public static void Press(KeyCode k) { Input.Press(k); if (k == KeyCode.Mouse0) GUI.Click(Input.mousePosition); }
	public static void Hold(KeyCode k) { Input.Hold(k); if (k == KeyCode.Mouse0) GUI.Click(Input.mousePosition); }
	public static void Release(KeyCode k) { Input.Release(k); }
	public static void Axis(string name, float value) { Input.SetAxis(name, value); }
	public static void Mouse(float x, float y) { Input.mousePosition = new Vector3(x, y, 0); }
	// Plugs in a game controller of that name; an empty name unplugs it.
	public static void Controller(string name) { Input.joysticks = name.Length > 0 ? new[] { name } : new string[0]; }
	public static KeyCode Key(string name) => (KeyCode)System.Enum.Parse(typeof(KeyCode), name, true);
	// The screen point of an object: its GUI element's centre, or where the main camera sees it.
	public static Vector3? ScreenPoint(GameObject g) {
		var e = g.GetComponent<GUIElement>();
		if (e) { Rect r = e.GetScreenRect(); return new Vector3(r.x + r.width / 2, r.y + r.height / 2, 0); }
		Camera cam = Camera.main;
		return cam ? cam.WorldToScreenPoint(g.transform.position) : (Vector3?)null;
	}
}

public static class HostScreen {
	static string F(Vector3 v) => string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", v.x, v.y, v.z);
	static string Q(string s) => (s ?? "").Replace("\n", "\\n");
	public static IEnumerable<string> Lines() {
		Camera cam = Camera.main;
		if (cam) yield return "camera " + cam.name + " at " + F(cam.transform.position) + " euler " + F(cam.transform.eulerAngles) + " fov " + cam.fieldOfView.ToString("0.#", CultureInfo.InvariantCulture);
		foreach (var g in World.Objects.Where(o => o.activeInHierarchy).ToArray()) {
			foreach (var t in g.GetComponents<GUIText>()) if (t.enabled) yield return "GUIText " + g.name + ": " + Q(t.text);
			foreach (var t in g.GetComponents<TextMesh>()) {
				var r = g.GetComponent<Renderer>();
				if (r == null || r.enabled) yield return "TextMesh " + g.name + ": " + Q(t.text);
			}
			foreach (var t in g.GetComponents<GUITexture>()) if (t.enabled) yield return "GUITexture " + g.name + ": " + (t.texture ? t.texture.name : "none");
		}
		foreach (var d in GUI.LastFrame) yield return "GUI " + d;
	}
	public static IEnumerable<string> Show(GameObject g) {
		yield return g.name + " active=" + g.activeInHierarchy + " (self " + g.activeSelf + ") position=" + F(g.transform.position) + " euler=" + F(g.transform.eulerAngles) + " scale=" + F(g.transform.localScale) + " tag=" + g.tag + " layer=" + g.layer;
		foreach (var t in g.GetComponents<GUIText>()) yield return "  text: " + Q(t.text);
		foreach (var t in g.GetComponents<TextMesh>()) yield return "  text: " + Q(t.text);
		foreach (var c in g.GetComponents<Component>()) {
			if (c is Transform) continue;
			bool on = c is Behaviour b ? b.enabled : c.IsEnabled;
			if (on) yield return "  " + c.GetType().Name + (c is AudioSource a && a.isPlaying ? " playing " + a.clip.name : "");
		}
	}
}
}
