// Stand-in for the Unity engine (not Unity's code): input, set by the host program frame by frame.
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine {

public static class Input {
	static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>(), releaseAfter = new HashSet<KeyCode>();
	static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
	static string typed = "";
	public static Vector3 mousePosition { get; internal set; } = new Vector3(640, 360, 0);
	public static bool anyKeyDown => down.Count > 0;
	public static string inputString => typed;

	public static bool GetKey(KeyCode k) => held.Contains(k);
	public static bool GetKeyDown(KeyCode k) => down.Contains(k);
	public static bool GetKeyUp(KeyCode k) => up.Contains(k);
	public static bool GetKey(string name) => held.Contains(KeyFromName(name));
	public static bool GetKeyDown(string name) => down.Contains(KeyFromName(name));
	public static bool GetKeyUp(string name) => up.Contains(KeyFromName(name));
	public static bool GetMouseButton(int b) => held.Contains(KeyCode.Mouse0 + b);
	public static bool GetMouseButtonDown(int b) => down.Contains(KeyCode.Mouse0 + b);
	public static bool GetMouseButtonUp(int b) => up.Contains(KeyCode.Mouse0 + b);
	internal static string[] joysticks = new string[0];
	public static string[] GetJoystickNames() => (string[])joysticks.Clone();

	static float Keys(KeyCode plus, KeyCode plus2, KeyCode minus, KeyCode minus2) =>
		(held.Contains(plus) || held.Contains(plus2) ? 1f : 0f) - (held.Contains(minus) || held.Contains(minus2) ? 1f : 0f);
	public static float GetAxisRaw(string name) {
		if (axes.TryGetValue(name, out float v)) return v;
		switch (name) {
			case "Horizontal": return Keys(KeyCode.D, KeyCode.RightArrow, KeyCode.A, KeyCode.LeftArrow);
			case "Vertical": return Keys(KeyCode.W, KeyCode.UpArrow, KeyCode.S, KeyCode.DownArrow);
			// the project's input settings for an AZERTY keyboard
			case "Horizontal2": return Keys(KeyCode.D, KeyCode.RightArrow, KeyCode.Q, KeyCode.LeftArrow);
			case "Vertical2": return Keys(KeyCode.Z, KeyCode.UpArrow, KeyCode.S, KeyCode.DownArrow);
			// Any other axis name gives 0 in this stub, unlike Unity, which throws an
			// ArgumentException for an axis not set up in the input settings.
			default: return 0f;
		}
	}
	/// <summary>
	/// No smoothing in this stub, unlike Unity, where GetAxis eases keyboard axes toward their
	/// target by the axis's sensitivity and gravity.
	/// </summary>
	public static float GetAxis(string name) => GetAxisRaw(name);

	// Unity's key names ("a", "left shift", "[+]", "joystick button 0" ...)
	public static string KeyName(KeyCode k) {
		string s = k.ToString();
		if (k >= KeyCode.A && k <= KeyCode.Z) return s.ToLowerInvariant();
		if (k >= KeyCode.Alpha0 && k <= KeyCode.Alpha9) return s.Substring(5);
		if (k >= KeyCode.Keypad0 && k <= KeyCode.Keypad9) return "[" + s.Substring(6) + "]";
		switch (k) {
			case KeyCode.UpArrow: return "up"; case KeyCode.DownArrow: return "down";
			case KeyCode.LeftArrow: return "left"; case KeyCode.RightArrow: return "right";
			case KeyCode.KeypadPlus: return "[+]"; case KeyCode.KeypadMinus: return "[-]";
			case KeyCode.KeypadEnter: return "enter"; case KeyCode.LeftControl: return "left ctrl"; case KeyCode.RightControl: return "right ctrl";
		}
		if (k >= KeyCode.Mouse0 && k <= KeyCode.Mouse6) return "mouse " + (k - KeyCode.Mouse0);
		if (k >= KeyCode.JoystickButton0 && k <= KeyCode.JoystickButton19) return "joystick button " + (k - KeyCode.JoystickButton0);
		if (k > KeyCode.JoystickButton19) { int n = k - KeyCode.JoystickButton0; return "joystick " + n / 20 + " button " + n % 20; }
		return string.Concat(s.Select((c, i) => i > 0 && char.IsUpper(c) ? " " + char.ToLowerInvariant(c) : char.ToLowerInvariant(c).ToString()));
	}
	static Dictionary<string, KeyCode> byName;
	public static KeyCode KeyFromName(string name) {
		if (byName == null) {
			byName = new Dictionary<string, KeyCode>();
			foreach (KeyCode k in Enum.GetValues(typeof(KeyCode))) byName[KeyName(k)] = k;
		}
		if (byName.TryGetValue(name.ToLowerInvariant(), out KeyCode r)) return r;
		throw new ArgumentException("Input Key named: " + name + " is unknown");
	}

	// ---- the host's side ----
	internal static void Press(KeyCode k) { Hold(k); releaseAfter.Add(k); }
	internal static void Hold(KeyCode k) {
		if (held.Add(k)) {
			down.Add(k);
			string n = KeyName(k);
			// Letters enter inputString in lower case whatever shift keys are held, unlike Unity,
			// where shift gives capitals.
			if (n.Length == 1) typed += n; else if (k == KeyCode.Space) typed += " "; else if (k == KeyCode.Return) typed += "\n"; else if (k == KeyCode.Backspace) typed += "\b";
		}
	}
	internal static void Release(KeyCode k) { if (held.Remove(k)) up.Add(k); }
	internal static void SetAxis(string name, float v) { axes[name] = v; }
	internal static void EndFrame() {
		down.Clear(); up.Clear(); typed = "";
		foreach (var k in releaseAfter) Release(k);
		releaseAfter.Clear();
	}
	internal static void ResetState() {
		held.Clear(); down.Clear(); up.Clear(); releaseAfter.Clear(); axes.Clear(); typed = ""; joysticks = new string[0];
		mousePosition = new Vector3(640, 360, 0); hover = null;
	}

	// ---- OnMouse messages to the GUI element or collider under the mouse ----
	static Component hover;
	internal static Component UnderMouse() {
		Component best = null;
		foreach (var e in World.Live<GUIElement>())
			if (e.enabled && e.HitTest(mousePosition) && (best == null || e.transform.position.z >= best.transform.position.z)) best = e;
		if (best != null) return best;
		Camera cam = Camera.main;
		if (cam != null && Physics.Raycast(cam.ScreenPointToRay(mousePosition), out RaycastHit hit, cam.farClipPlane, cam.cullingMask & ~(1 << 2)))
			return hit.collider;
		return null;
	}
	internal static void MouseEvents() {
		Component now = UnderMouse();
		if (now != null && !now) now = null;
		if (hover != null && hover && (object)hover != now) hover.SendMessage("OnMouseExit", SendMessageOptions.DontRequireReceiver);
		if (now != null && (object)hover != now) now.SendMessage("OnMouseEnter", SendMessageOptions.DontRequireReceiver);
		hover = now;
		if (now != null) {
			now.SendMessage("OnMouseOver", SendMessageOptions.DontRequireReceiver);
			if (GetMouseButtonDown(0)) now.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
			if (GetMouseButtonUp(0)) { now.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver); now.SendMessage("OnMouseUpAsButton", SendMessageOptions.DontRequireReceiver); }
		}
	}
}
}
