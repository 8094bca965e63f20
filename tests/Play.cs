// Runs the host on a scene with a command script, as `dotnet run --project host` does, and returns its output.
using System;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play {
	// A fresh PlayerPrefs file for one test; pass it again for a second run on the same prefs.
	public static string NewPrefs() => Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");

	public static string Run(string scene, string script, string prefs = null) {
		Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", prefs ?? NewPrefs());
		var output = new StringWriter();
		Runner.Run(scene, new StringReader(script), output);
		string text = output.ToString();
		Assert.DoesNotContain("[exception]", text);
		return text;
	}

	// The lines after the n-th "marker" line (0 = first): what a later `screen` or `show` printed.
	public static string After(string output, string marker, int n = 0) {
		int at = -1;
		for (int i = 0; i <= n; i++) { at = output.IndexOf(marker, at + 1, StringComparison.Ordinal); if (at < 0) return ""; }
		return output.Substring(at);
	}
}
