/*
 * Runs the Intro scene to check the title menu: skipping to it, starting a game, the options items
 * and their prefs, the controls screen and the arrow-key code that opens the arcade. Skip waits
 * 1.1 s and presses Return, and OpenOptions then clicks Options. Texts collects every printed text
 * line in order, which the options test indexes in steps of four.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class TitleTests {
	const string Skip = "wait 1.1\npress Return\nframes 2\n", OpenOptions = Skip + "click Options\nframes 2\n";
	const string Code = "press UpArrow\npress UpArrow\npress DownArrow\npress DownArrow\npress LeftArrow\npress RightArrow\npress LeftArrow\npress RightArrow\npress B\npress A\nframes 1\n";

	static string[] Texts(string output) => output.Split('\n').Where(l => l.StartsWith("[screen]   text: ")).ToArray();

	[Fact]
	public void MenuAppearsThenStartsTheGameOpensTheOptionsAndQuits() {
		string start = Play.Run("Intro", "wait 1.1\nscreen\npress Return\nframes 2\nscreen\nclick NewGame\nwait 0.6\n");
		// screens[1] is taken at 1.1 s before Return, so the menu is not shown yet. screens[2] is
		// taken after Return and also holds the output of clicking NewGame.
		string[] screens = start.Split("[screen] camera");
		Assert.DoesNotContain("GUIText NewGame", screens[1]);
		Assert.Contains("[screen] GUIText NewGame: New Game", screens[2]);
		Assert.Contains("[scene] LoadSubway", screens[2]);
		Assert.Contains("[scene] Subway", Play.After(start, "[scene] LoadSubway"));

		string options = Play.Run("Intro", "wait 7\nscreen\nclick Options\nframes 2\nscreen\nclick Quit\n");
		Assert.Contains("[screen] GUIText Quit: Quit", Play.After(options, "[screen] camera"));
		Assert.Contains("[screen] GUIText ChangeDiff: Difficulty:", Play.After(options, "[screen] camera", 1));
		Assert.EndsWith("[log] Application.Quit\n", options);

		// With a pad, MenuJoyY -1 moves the selection to Options, and the mouse is placed at the
		// centre of its rect, truncated to whole pixels.
		Play.Run("Intro", "controller Pad\n" + Skip + "axis MenuJoyY -1\nframes 2\n");
		Rect next = Runner.Named("Options").GetComponent<GUIText>().GetScreenRect();
		Assert.Equal(new Vector3((int)next.center.x, (int)next.center.y, 0), Input.mousePosition);
	}

	[Fact]
	public void EveryOptionRisesOnClickFallsOnRightClickAndIsReadBackAtTheNextStart() {
		var items = new (string name, string key, object start)[] {
			("ResChange", null, null), ("FullScreen", null, null), ("ChangeVsync", "Vsync", 1), ("ChangeQuality", "GamQuality", 2),
			("FOV", "CamFOV", 90f), ("ChangeDiff", "TheDifficulty", 2), ("InvertY", "MouseInvertY", 0), ("MouseSens", "MouseSens", 5f),
			("MouseSensY", "MouseSensY", 5f), ("SoundVol", "SndVolume", 0.5f), ("ChangeKey", "Qwerty", 1), ("Crosshair", "Crosshair", 1),
			("SubLang", "SubLanguage", 1), ("ChangeBloom", "Bloom", 1), ("ChangeLights", "VLights", 1), ("ChangeDepthField", "DepthField", 1),
			("ChangeSSAO", "SSAO", 0), ("ChangeBlur", "MotionBlur", 0), ("ChangeFilm", "FilmGrain", 1), ("ChangeAA", "FXAA", 0),
			("Alog", "Autoplay", 1), ("ITooltips", "Tooltips", 1), ("Crouch", "Crouch", 1), ("Gender", "PGender", 1) };
		string prefs = Play.NewPrefs();
		Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", prefs);
		PlayerPrefs.DeleteAll();
		foreach (var i in items) if (i.start is int n) PlayerPrefs.SetInt(i.key, n); else if (i.start is float f) PlayerPrefs.SetFloat(i.key, f);
		// Each item gets four shows: at the start, after a left click, after one right click and
		// after a second right click. So t[4i + 1] must differ from the start, t[4i + 2] must
		// equal it, and t[4i + 3] must differ again.
		string[] t = Texts(Play.Run("Intro", OpenOptions + string.Concat(items.Select(i =>
			$"show {i.name}\nclick {i.name}\nframes 1\nshow {i.name}\nmouse {i.name}\npress Mouse1\nframes 1\nshow {i.name}\npress Mouse1\nframes 1\nshow {i.name}\n")), prefs));
		Assert.Equal(4 * items.Length, t.Length);
		for (int i = 0; i < items.Length; i++) {
			Assert.NotEqual(t[4 * i], t[4 * i + 1]);
			Assert.Equal(t[4 * i], t[4 * i + 2]);
			Assert.NotEqual(t[4 * i], t[4 * i + 3]);
			// The prefs hold what the second right click left, which must differ from the value
			// written before the run.
			if (items[i].key != null)
				Assert.NotEqual(items[i].start, items[i].start is int ? PlayerPrefs.GetInt(items[i].key) : (object)PlayerPrefs.GetFloat(items[i].key));
		}
		// ChangeDiff is item 5, so t[21] follows its left click from difficulty 2 and t[23]
		// follows the second right click.
		Assert.Equal(new[] { "Difficulty: Hard", "Difficulty: Easy" }, new[] { t[21], t[23] }.Select(s => s.Substring(17)));

		foreach (var f in typeof(OptionsMenu).GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.Name != "wRes" && f.Name != "colorChoice"))
			f.SetValue(null, f.GetValue(null) switch { int n => 1 - n, float x => x + 1, bool b => !b, var v => v });
		// Each keyed item keeps its index n, so t[4n + 3], its text after the last right click, is
		// what the next start must show.
		var kept = items.Select((i, n) => (i, n)).Where(x => x.i.key != null).ToArray();
		string[] again = Texts(Play.Run("Intro", OpenOptions + string.Concat(kept.Select(x => $"show {x.i.name}\n")), prefs));
		Assert.Equal(kept.Select(x => t[4 * x.n + 3]), again);
	}

	[Fact]
	public void ControlsItemOpensTheControlsInPlaceOfTheOptionsAndKeyLayoutFlips() {
		OptionsMenu.qwerty = 1;
		// ChangeKey flips the layout before `prefs` prints it. ViewControls opens the Controls
		// scene, and the screen after ControlsBack must no longer mention Controls.
		string output = Play.Run("Intro", OpenOptions + "click ChangeKey\nframes 1\nprefs\nclick ViewControls\nwait 0.5\nscreen\nclick ControlsBack\nframes 2\nscreen\n");
		Assert.Equal(0, OptionsMenu.qwerty);
		Assert.Contains("[screen] Qwerty = 0", output);
		string controls = Play.After(output, "[scene] Controls");
		Assert.Contains("[screen] GUIText ControlsText: Move Forward: W", controls);
		Assert.DoesNotContain("ChangeKey", controls);
		Assert.DoesNotContain("Controls", Play.After(controls, "[screen] camera", 1));
	}

	[Fact]
	public void KonamiCodeOpensTheArcadeAndShowsItsMenuItemAWrongOrderDoesNothing() {
		string prefs = Play.NewPrefs();
		string wrong = Play.Run("Intro", Skip + "screen\n" + Code.Replace("LeftArrow\npress RightArrow", "RightArrow\npress LeftArrow"), prefs);
		Assert.DoesNotContain("GUIText Arcade", wrong);
		Assert.DoesNotContain("[achievement]", wrong);
		Assert.DoesNotContain("ArcadeSelection", wrong);

		// This run types the code at once, without Skip, on the prefs of the failed run. It leaves
		// KonamiCode = 2, and the third run on the same prefs then shows the Arcade item.
		string right = Play.Run("Intro", Code + "prefs\n", prefs);
		Assert.Contains("[achievement] cheev_code", right);
		Assert.Contains("[scene] ArcadeSelection", right);
		Assert.Contains("[screen] KonamiCode = 2", right);

		string after = Play.Run("Intro", Skip + "screen\nclick Arcade\nframes 1\n", prefs);
		Assert.Contains("[screen] GUIText Arcade: Arcade", after);
		Assert.Contains("[scene] ArcadeSelection", after);
	}
}
