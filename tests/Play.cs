// Runs the host on a scene with a command script, as `dotnet run --project host` does, and returns its output.
using System;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play {
	// A fresh PlayerPrefs file for one test; pass it again for a second run on the same prefs.
	public static string NewPrefs() => Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");

	// A new PlayerPrefs file holding these keys (int, float or string values), as earlier runs would leave it.
	public static string Prefs(params (string key, object value)[] keys) {
		string prefs = NewPrefs();
		Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", prefs);
		UnityEngine.PlayerPrefs.DeleteAll();
		foreach (var (key, value) in keys)
			if (value is int i) UnityEngine.PlayerPrefs.SetInt(key, i);
			else if (value is float f) UnityEngine.PlayerPrefs.SetFloat(key, f);
			else UnityEngine.PlayerPrefs.SetString(key, (string)value);
		return prefs;
	}

	// The game's statics as a new start of the program has them, so each run is like `dotnet run`.
	static readonly (System.Reflection.FieldInfo field, object value)[] statics = typeof(InterAction).Assembly.GetTypes()
		.Where(t => !t.ContainsGenericParameters)
		.Select(t => { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle); return t; })
		.SelectMany(t => t.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
		.Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, f.GetValue(null))).ToArray();
	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void TakeStatics() => _ = statics.Length;

	public static string Run(string scene, string script, string prefs = null) {
		foreach (var (field, value) in statics) field.SetValue(null, value);
		Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", prefs ?? NewPrefs());
		var output = new StringWriter();
		Runner.Run(scene, new StringReader(script), output);
		string text = output.ToString();
		Assert.DoesNotContain("[exception]", text);
		return text;
	}

	// The positions that `show <name>` printed, in order.
	public static UnityEngine.Vector3[] Positions(string output, string name) =>
		System.Text.RegularExpressions.Regex.Matches(output, "\\[screen\\] " + System.Text.RegularExpressions.Regex.Escape(name) + " active=\\S+ \\(self \\S+\\) position=\\(([-\\d.]+), ([-\\d.]+), ([-\\d.]+)\\)")
			.Select(m => new UnityEngine.Vector3(F(m.Groups[1].Value), F(m.Groups[2].Value), F(m.Groups[3].Value))).ToArray();
	static float F(string s) => float.Parse(s, System.Globalization.CultureInfo.InvariantCulture);

	// The lines after the n-th "marker" line (0 = first): what a later `screen` or `show` printed.
	public static string After(string output, string marker, int n = 0) {
		int at = -1;
		for (int i = 0; i <= n; i++) { at = output.IndexOf(marker, at + 1, StringComparison.Ordinal); if (at < 0) return ""; }
		return output.Substring(at);
	}
}
