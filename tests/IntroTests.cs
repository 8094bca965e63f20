/*
 * Checks the title intro: the camera's turn to the title and Return's skip to it, and that
 * settings written to PlayerPrefs before the start reach OptionsMenu's static fields.
 */
using UnityEngine;
using Xunit;

public class IntroTests {
	[Fact]
	public void CameraTurnsToTheTitleAndReturnSkipsToIt() {
		string output = Play.Run("Intro", "screen\nwait 3\nscreen\npress Return\nwait 1\nscreen\nprefs\n");
		// Keeps only the three camera lines, one from each dump.
		string[] cameras = System.Array.FindAll(output.Split('\n'), l => l.StartsWith("[screen] camera"));
		Assert.Equal(3, cameras.Length);
		Assert.NotEqual(cameras[0], cameras[1]);
		// The dump after the second one no longer shows the intro text.
		Assert.DoesNotContain("IntroText", Play.After(output, cameras[1]).Split("[screen] camera")[1]);
		Assert.Contains("euler (11.5, 179.9, 359.7)", cameras[2]);
		Assert.Contains("[screen] GUIText IntroText: T I T L E", Play.After(output, cameras[2]));
		Assert.Contains("[screen] SeenIntro = 1", output);
	}

	[Fact]
	public void SettingsSavedBeforeTheStartReachTheOptions() {
		string prefs = Play.NewPrefs();
		// Points PlayerPrefs at a new file and clears it before writing. Play.Run is given the
		// same path, so these five keys are all it finds.
		System.Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", prefs);
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetFloat("MouseSens", 3.5f);
		PlayerPrefs.SetFloat("SndVolume", 0.4f);
		PlayerPrefs.SetInt("TheDifficulty", 4);
		PlayerPrefs.SetInt("MouseInvertY", 1);
		PlayerPrefs.SetFloat("CamFOV", 100f);
		Play.Run("Intro", "frames 1\n", prefs);
		Assert.Equal(3.5f, OptionsMenu.sens);
		Assert.Equal(0.4f, OptionsMenu.vol);
		Assert.Equal(4, OptionsMenu.difficulty);
		Assert.True(OptionsMenu.invert);
		Assert.Equal(100f, OptionsMenu.hFOV);
	}
}
