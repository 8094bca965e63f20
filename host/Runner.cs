// Reads the host's command script, a command a line, and carries it out on the stand-in engine.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using StandIn;
using UnityEngine;

public static class Runner {
	/// <summary>
	/// Resets the world with the seed, registers every scene and loads the one named, then runs the
	/// script a line at a time until it ends or the game asks to quit.
	/// </summary>
	public static void Run(string scene, TextReader script, TextWriter output, int seed = 0) {
		// int.Parse in Do reads with the current culture, so this keeps a number such as "frames
		// 10" read the same whatever culture the caller's thread had.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		World.Out = output;
		World.Reset(seed);
		Scenes.Register();
		World.LoadScene(scene);
		// The game's Steam object comes with its first scene (Intro); a start at a scene without one gets it there.
		if (Named("SteamManager") == null) Scenes.SteamObject();
		string line;
		// QuitRequested is checked before each read, so the lines after a quit are left unread.
		while ((line = script.ReadLine()) != null && !World.QuitRequested) {
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			// A failing command, such as "frames x" with its FormatException, is logged and the
			// next line still runs.
			try { Do(line); }
			catch (Exception e) { output.WriteLine("[log] bad command '" + line + "': " + e.Message); }
		}
		output.Flush();
	}

	static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	static void Do(string line) {
		// Only the first space splits off the verb. For "axis Mouse X 0.5", rest is "Mouse X 0.5"
		// and a is ["Mouse", "X", "0.5"].
		string[] w = line.Split(new[] { ' ' }, 2);
		string verb = w[0], rest = w.Length > 1 ? w[1].Trim() : "";
		string[] a = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		switch (verb) {
			case "wait": World.RunSeconds(F(rest)); break;
			case "frames": for (int i = int.Parse(rest); i > 0; i--) World.Step(); break;
			// Press advances one frame at once; hold and release advance none, so a later wait or
			// frames runs them.
			case "press": HostInput.Press(HostInput.Key(rest)); World.Step(); break;
			case "hold": HostInput.Hold(HostInput.Key(rest)); break;
			case "release": HostInput.Release(HostInput.Key(rest)); break;
			case "controller": HostInput.Controller(rest); break;
			// All words but the last form the axis name, so the example above sets "Mouse X" to
			// 0.5.
			case "axis": HostInput.Axis(string.Join(" ", a.Take(a.Length - 1)), F(a[a.Length - 1])); break;
			case "mouse": MoveMouse(rest, a); break;
			case "click": MoveMouse(rest, a); HostInput.Press(KeyCode.Mouse0); World.Step(); break;
			case "look": Look(Need(rest)); break;
			case "goto": GoTo(rest, a); break;
			case "screen": foreach (var s in HostScreen.Lines()) World.Log("screen", s); break;
			case "show": foreach (var s in HostScreen.Show(Need(rest))) World.Log("screen", s); break;
			case "prefs": foreach (var kv in PlayerPrefs.All) World.Log("screen", kv.Key + " = " + Convert.ToString(kv.Value, CultureInfo.InvariantCulture)); break;
			case "load": World.LoadScene(rest); break;
			default: World.Log("log", "unknown command '" + line + "'"); break;
		}
	}

	// Any object by name, active or not.
	public static GameObject Named(string name) =>
		World.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy) ?? World.Objects.FirstOrDefault(g => g.name == name);
	static GameObject Need(string name) => Named(name) ?? throw new ArgumentException("no object named " + name);

	static void MoveMouse(string rest, string[] a) {
		// Two words where the first is a number are screen coordinates; anything else names an
		// object whose point on screen the mouse takes.
		if (a.Length == 2 && float.TryParse(a[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)) { HostInput.Mouse(x, F(a[1])); return; }
		Vector3 p = HostInput.ScreenPoint(Need(rest)) ?? throw new ArgumentException("no camera sees " + rest);
		HostInput.Mouse(p.x, p.y);
	}

	static GameObject Player() => GameObject.FindWithTag("Player");

	// Turns the player's camera to face an object, as a player aiming.
	static void Look(GameObject target) {
		Camera cam = Camera.main;
		if (cam == null) throw new ArgumentException("no main camera");
		Vector3 d = target.transform.position - cam.transform.position;
		// For d = (1, 0, 1) the yaw is 45 degrees; for d = (0, 1, 1) the pitch is -45, since a
		// negative x angle in Euler tilts the camera up.
		float yaw = Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg;
		float pitch = -Mathf.Atan2(d.y, new Vector2(d.x, d.z).magnitude) * Mathf.Rad2Deg;
		if (!Scenes.Aim(cam, yaw, pitch)) cam.transform.rotation = Quaternion.Euler(pitch, yaw, 0);
	}

	static void GoTo(string rest, string[] a) {
		GameObject p = Player() ?? throw new ArgumentException("no player");
		// Only the first of three words is checked as a number; any other input names the object
		// to stand at.
		Vector3 to = a.Length == 3 && float.TryParse(a[0], NumberStyles.Float, CultureInfo.InvariantCulture, out _)
			? new Vector3(F(a[0]), F(a[1]), F(a[2])) : Need(rest).transform.position;
		p.transform.position = to;
	}
}
