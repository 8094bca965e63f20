// Stand-in for the cInput asset (custom key bindings), written for this project: named actions bound to keys,
// with default bindings, and axes made of two actions. Reads the stand-in engine's Input.
using System.Collections.Generic;
using UnityEngine;

public static class cInput {
	// action -> primary and secondary key
	static readonly Dictionary<string, KeyCode[]> keys = new Dictionary<string, KeyCode[]> {
		{ "Move Forward", new[] { KeyCode.W, KeyCode.UpArrow } },
		{ "Move Back", new[] { KeyCode.S, KeyCode.DownArrow } },
		{ "Move Left", new[] { KeyCode.A, KeyCode.LeftArrow } },
		{ "Move Right", new[] { KeyCode.D, KeyCode.RightArrow } },
		{ "Jump", new[] { KeyCode.Space, KeyCode.JoystickButton0 } },
		{ "Run", new[] { KeyCode.LeftShift, KeyCode.JoystickButton8 } },
		{ "Crouch", new[] { KeyCode.C, KeyCode.JoystickButton9 } },
		{ "Zoom", new[] { KeyCode.Mouse1, KeyCode.Z } },
		{ "Aim Down Sights", new[] { KeyCode.Mouse1, KeyCode.None } },
		{ "Shoot", new[] { KeyCode.Mouse0, KeyCode.JoystickButton5 } },
		{ "Reload", new[] { KeyCode.R, KeyCode.JoystickButton2 } },
		{ "Interact", new[] { KeyCode.E, KeyCode.JoystickButton1 } },
		{ "Inventory", new[] { KeyCode.Tab, KeyCode.JoystickButton6 } },
		{ "Flashlight", new[] { KeyCode.F, KeyCode.JoystickButton3 } },
		{ "Pause", new[] { KeyCode.P, KeyCode.JoystickButton7 } },
	};
	// axis -> negative action, positive action
	static readonly Dictionary<string, string[]> axes = new Dictionary<string, string[]> {
		{ "Horizontal", new[] { "Move Left", "Move Right" } },
		{ "Vertical", new[] { "Move Forward", "Move Back" } }, // the game's Vertical is negative forward: both its callers negate it
	};

	public static bool scanning;

	static KeyCode[] Keys(string action) {
		if (keys.TryGetValue(action, out KeyCode[] k)) return k;
		Debug.LogError("Couldn't find an input named " + action);
		return new KeyCode[0];
	}
	public static bool GetKey(string action) { foreach (var k in Keys(action)) if (k != KeyCode.None && Input.GetKey(k)) return true; return false; }
	public static bool GetKeyDown(string action) { foreach (var k in Keys(action)) if (k != KeyCode.None && Input.GetKeyDown(k)) return true; return false; }
	public static bool GetKeyUp(string action) { foreach (var k in Keys(action)) if (k != KeyCode.None && Input.GetKeyUp(k)) return true; return false; }
	public static float GetAxisRaw(string axis) {
		if (!axes.TryGetValue(axis, out string[] pair)) { Debug.LogError("Couldn't find an axis named " + axis); return 0f; }
		return (GetKey(pair[1]) ? 1f : 0f) - (GetKey(pair[0]) ? 1f : 0f);
	}
	public static float GetAxis(string axis) => GetAxisRaw(axis);
	// The name of the key bound to an action, as the key's KeyCode name ("E", "Mouse0", "Alpha1" ...).
	public static string GetText(string action) { var k = Keys(action); return k.Length > 0 ? k[0].ToString() : ""; }
}
