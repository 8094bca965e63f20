// Stand-in for the Unity engine (not Unity's code): time, application and scenes, logging, PlayerPrefs,
// screen, cursor, quality and render settings, layers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using StandIn;

namespace UnityEngine {

public static class Time {
	public const float frame = 1f / 60f;
	public static float time { get; internal set; }
	public static float deltaTime { get; internal set; }
	public static float unscaledDeltaTime { get; internal set; }
	public static float unscaledTime { get; internal set; }
	public static float fixedDeltaTime { get; set; } = frame;
	public static float fixedTime { get; internal set; }
	public static float timeScale { get; set; } = 1f;
	public static float timeSinceLevelLoad { get; internal set; }
	public static float realtimeSinceStartup { get; internal set; }
	public static int frameCount { get; internal set; }
	/// <summary>
	/// Each frame adds exactly 1/60 second, and realtimeSinceStartup takes the same fixed step,
	/// unlike Unity, where these follow the measured time between frames and the real clock.
	/// </summary>
	internal static void Advance() {
		frameCount++;
		unscaledDeltaTime = frame; unscaledTime += frame; realtimeSinceStartup += frame;
		deltaTime = frame * timeScale;
		time += deltaTime; timeSinceLevelLoad += deltaTime;
	}
	internal static void ResetClock() {
		time = deltaTime = unscaledDeltaTime = unscaledTime = fixedTime = timeSinceLevelLoad = realtimeSinceStartup = 0;
		frameCount = 0; timeScale = 1f; fixedDeltaTime = frame;
	}
}

public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, LinuxPlayer = 13, LinuxEditor = 16 }

public static class Application {
	public static bool isEditor => false;
	public static bool isWebPlayer => false;
	public static bool isPlaying => true;
	// the platform of the Windows build that the host plays
	public static RuntimePlatform platform => RuntimePlatform.WindowsPlayer;
	public static int targetFrameRate { get; set; } = -1;
	public static string loadedLevelName => World.CurrentScene;
	public static int loadedLevel => World.Scenes.FindIndex(s => s.Key == World.CurrentScene);
	public static void LoadLevel(string name) { World.RequestLoad(name, false); }
	public static void LoadLevel(int index) { World.RequestLoad(World.SceneName(index) ?? index.ToString(), false); }
	public static void LoadLevelAdditive(string name) { World.RequestLoad(name, true); }
	public static void LoadLevelAdditive(int index) { World.RequestLoad(World.SceneName(index) ?? index.ToString(), true); }
	public static void Quit() { World.QuitRequested = true; World.Log("log", "Application.Quit"); }
	/// <summary>
	/// Only logs the address in this stub, unlike Unity, which opens it in the system's browser.
	/// </summary>
	public static void OpenURL(string url) { World.Log("log", "OpenURL " + url); }
	// Writes a blank PNG of the screen's size, as a placeholder for the picture.
	public static void CaptureScreenshot(string filename) { CaptureScreenshot(filename, 1); }
	public static void CaptureScreenshot(string filename, int superSize) {
		int s = Math.Max(1, superSize);
		File.WriteAllBytes(filename, Png.Blank(Screen.width * s, Screen.height * s));
		World.Log("log", "screenshot " + filename);
	}
}

static class Png {
	public static byte[] Blank(int w, int h) {
		var raw = new byte[(w * 3 + 1) * h];
		var ms = new MemoryStream();
		void Chunk(string type, byte[] data) {
			var t = System.Text.Encoding.ASCII.GetBytes(type);
			ms.Write(BE((uint)data.Length)); ms.Write(t); ms.Write(data);
			ms.Write(BE(Crc(t.Concat(data).ToArray())));
		}
		ms.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
		Chunk("IHDR", BE((uint)w).Concat(BE((uint)h)).Concat(new byte[] { 8, 2, 0, 0, 0 }).ToArray());
		var z = new MemoryStream();
		using (var zs = new System.IO.Compression.ZLibStream(z, System.IO.Compression.CompressionLevel.Fastest, true)) zs.Write(raw);
		Chunk("IDAT", z.ToArray());
		Chunk("IEND", new byte[0]);
		return ms.ToArray();
	}
	static byte[] BE(uint v) => new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };
	static uint Crc(byte[] data) {
		uint c = 0xFFFFFFFF;
		foreach (byte b in data) { c ^= b; for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1; }
		return c ^ 0xFFFFFFFF;
	}
}

public static class Debug {
	public static void Log(object message) { World.Log("log", message?.ToString() ?? "Null"); }
	public static void Log(object message, Object context) { Log(message); }
	/// <summary>
	/// Warnings and errors are logged with the same tag as Log and their context objects are
	/// dropped, unlike Unity, which marks each entry's severity and links its context.
	/// </summary>
	public static void LogWarning(object message) { Log(message); }
	public static void LogWarning(object message, Object context) { Log(message); }
	public static void LogError(object message) { Log(message); }
	public static void LogError(object message, Object context) { Log(message); }
	public static void LogException(Exception e) { World.Log("exception", e.GetType().Name + ": " + e.Message); }
}

// PlayerPrefs persist to a text file: PLAYERPREFS_PATH, or PlayerPrefs.txt in the working folder.
public static class PlayerPrefs {
	static Dictionary<string, object> prefs;
	static string Path => Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") is string p && p.Length > 0 ? p : "PlayerPrefs.txt";
	static Dictionary<string, object> Prefs { get { if (prefs == null) Reload(); return prefs; } }
	internal static void Reload() {
		prefs = new Dictionary<string, object>();
		if (!File.Exists(Path)) return;
		foreach (var line in File.ReadAllLines(Path)) {
			var parts = line.Split('\t');
			if (parts.Length < 3) continue;
			string value = Unescape(string.Join("\t", parts.Skip(2)));
			prefs[Unescape(parts[0])] = parts[1] == "int" ? int.Parse(value, CultureInfo.InvariantCulture)
				: parts[1] == "float" ? (object)float.Parse(value, CultureInfo.InvariantCulture) : value;
		}
	}
	static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\t", "\\t");
	static string Unescape(string s) => s.Replace("\\t", "\t").Replace("\\n", "\n").Replace("\\\\", "\\");
	public static void Save() {
		File.WriteAllLines(Path, Prefs.Select(kv => Escape(kv.Key) + "\t" + (kv.Value is int ? "int" : kv.Value is float ? "float" : "string") + "\t"
			+ Escape(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
	}
	/// <summary>
	/// Each set writes the whole file at once in this stub, unlike Unity, which keeps changes in
	/// memory until Save is called or the application quits.
	/// </summary>
	static void Set(string key, object v) { Prefs[key] = v; Save(); }
	public static void SetInt(string key, int value) { Set(key, value); }
	public static void SetFloat(string key, float value) { Set(key, value); }
	public static void SetString(string key, string value) { Set(key, value ?? ""); }
	public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
	public static float GetFloat(string key, float defaultValue = 0f) => Prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
	public static string GetString(string key, string defaultValue = "") => Prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
	public static bool HasKey(string key) => Prefs.ContainsKey(key);
	public static void DeleteAll() { Prefs.Clear(); Save(); }
	public static IEnumerable<KeyValuePair<string, object>> All => Prefs.OrderBy(kv => kv.Key, StringComparer.Ordinal);
}

public struct Resolution {
	public int width, height, refreshRate;
	public override string ToString() => width + " x " + height + " @ " + refreshRate + "Hz";
}

public static class Screen {
	/// <summary>
	/// A fixed list in this stub, unlike Unity, where the resolutions come from the connected
	/// display.
	/// </summary>
	static readonly Resolution[] list = new[] { R(800, 600), R(1024, 768), R(1280, 720), R(1280, 1024), R(1366, 768), R(1600, 900), R(1920, 1080) };
	static Resolution R(int w, int h) => new Resolution { width = w, height = h, refreshRate = 60 };
	public static int width { get; private set; } = 1280;
	public static int height { get; private set; } = 720;
	public static bool fullScreen { get; set; } = true;
	public static Resolution[] resolutions => (Resolution[])list.Clone();
	public static Resolution currentResolution => R(width, height);
	public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
	internal static void ResetState() { width = 1280; height = 720; fullScreen = true; }
}

public enum CursorLockMode { None, Locked, Confined }
public static class Cursor {
	public static bool visible { get; set; } = true;
	public static CursorLockMode lockState { get; set; }
}

public static class QualitySettings {
	static int level = 5;
	public static void SetQualityLevel(int index) { level = Mathf.Clamp(index, 0, 5); }
	public static int vSyncCount { get; set; } = 1;
	public static int maxQueuedFrames { get; set; } = 2;
}

public static class RenderSettings {
	public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1);
}

}
