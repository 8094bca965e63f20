/*
 * Runs scripted play sessions through Play.Run and checks the game's endings, and also the debug
 * and screenshot keys, against the printed output, the live scene objects and the saved prefs.
 * Each test builds a command script (goto, look, press, wait, frames, screen, prefs, show) from
 * the shared constants and the Go helper, runs it in a scene, and then narrows the output with
 * Play.After so that a check only sees what follows a given marker. Checks on Camera.main or on
 * Runner.Named read the scene that the last run left behind, so they must come after Play.Run
 * returns.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The endings (host/Scenes/ShipEndings.cs, Endings.cs): the med bed at (60, 0.5, 20), the third door at
// (80, 1.5, 30), the artefact at (70, 1, 40); the terminal's save button and nav keypad (ShipTerminal.cs).
public class EndingTests {
	/// <summary>
	/// Most scripts here begin with this 2.5 s wait, before any other command.
	/// </summary>
	const string Start = "wait 2.5\n";
	/// <summary>
	/// Walks to the save point and uses SaveGam. The ending tests dump prefs right after it, so
	/// that HasSaved = 1 there can be compared with the later reset.
	/// </summary>
	const string Save = "goto 16 0 19\nlook SaveGam\npress E\nframes 1\n";
	/// <summary>
	/// RightShift is held only around Backspace. Debug mode is off before this chord and on after
	/// it, and the debug test uses the same chord again to turn it back off.
	/// </summary>
	const string DebugKeys = "hold RightShift\npress Backspace\nrelease RightShift\nframes 2\n";
	// types a course at the cockpit keypad (digit d at x = 20 + 0.25 d, ClearNav at 22.5) and presses Go (x = 23)
	static string Go(string digits) => "goto 22.5 0 29\nlook ClearNav\npress E\nwait 0.2\n"
		+ string.Concat(digits.Select(d => FormattableString.Invariant($"goto {20 + 0.25f * (d - '0')} 0 29\npress E\nwait 0.2\n"))) + "goto 23 0 29\npress E\n";

	[Fact]
	public void TheMedBedWithTheEarthTargetEndsOnEarthThenTheCreditsThenTheTitle() {
		// Uses the two cannisters at z -42, 0.2 s apart. This comes after the course is set and
		// before the med bed is used.
		const string Coolant = "goto 50 0 -42\nlook CannisterRight\npress E\nwait 0.2\ngoto 54 0 -42\nlook LeftCannister\npress E\nwait 0.2\n";
		// In order: save, dump prefs, type the course, pause 0.5 s, use the coolant, then the bed.
		// After 8 s the music clone is shown, and after 32 s more the screen is dumped. Escape is
		// then pressed and a second prefs dump is read on the title.
		string output = Play.Run("Subway", Start + Save + "prefs\n" + Go("2736441009215582") + "wait 0.5\n" + Coolant
			+ "goto 60 0 18.5\nlook MedBed\npress E\nwait 8\nshow EndMusicEarth(Clone)\nwait 32\nscreen\npress Escape\nframes 2\nprefs\n");
		// The first prefs dump follows Save, so it reads HasSaved = 1 before the ending runs.
		Assert.Contains("[screen] HasSaved = 1", output);
		// Each achievement must appear after the earth music starts, not merely somewhere in the
		// run.
		string earth = Play.After(output, "[sound] earthmusic on EndMusicEarth(Clone)");
		foreach (string id in new[] { "cheev_earth", "cheev_speed", "cheev_iron" }) Assert.Contains("[achievement] " + id, earth);
		// The output is cut again after the EarthEnd load. A playing AudioSource found past that
		// point shows that the music outlived the scene change.
		earth = Play.After(earth, "[scene] EarthEnd");
		Assert.Contains("AudioSource playing earthmusic", earth);
		Assert.Contains("[screen] GUIText Credits: CREDITS", Play.After(earth, "[scene] CreditsEnd"));
		// On the title, both flags read 0. The ending cleared the save and the seen-intro flag.
		string title = Play.After(earth, "[scene] Intro");
		Assert.Contains("[screen] HasSaved = 0", title);
		Assert.Contains("[screen] SeenIntro = 0", title);
		Assert.Null(Runner.Named("EndMusicEarth(Clone)"));
	}

	[Fact]
	public void GoWithTheStarTargetEndsInTheStarThenTheCreditsThenTheTitle() {
		// The script waits 75 s before pressing Return, and a further 1 s before the prefs dump.
		string output = Play.Run("Subway", Start + Save + "prefs\n" + Go("0588713542760129") + "wait 75\nscreen\npress Return\nwait 1\nprefs\n");
		Assert.Contains("[screen] HasSaved = 1", output);
		// The Star scene, the credits and the title are all looked for after the achievement line,
		// so their order is checked.
		string star = Play.After(output, "[achievement] cheev_star");
		Assert.Contains("[scene] StarEnd", star);
		Assert.Contains("[screen] GUIText Credits: CREDITS", Play.After(star, "[scene] CreditsEnd"));
		string title = Play.After(star, "[scene] Intro");
		Assert.Contains("[screen] HasSaved = 0", title);
		Assert.Contains("[screen] SeenIntro = 0", title);
	}

	[Fact]
	public void TheStarEndingTurnsWhiteAtItsTimeAndTheTitleWaitsForTheEnd() {
		// Escape at 10 s and then 52 s more, 62 s in all. No title appears and the camera still
		// clears to the skybox, so Escape does not cut the ending short.
		string output = Play.Run("StarEnd", "wait 10\npress Escape\nwait 52\n");
		Assert.DoesNotContain("[scene] Intro", output);
		Assert.Equal(CameraClearFlags.Skybox, Camera.main.clearFlags);
		// A fresh run of 64 s goes past the moment when the camera switches to a solid colour.
		Play.Run("StarEnd", "wait 64\n");
		Assert.Equal(CameraClearFlags.SolidColor, Camera.main.clearFlags);
		// 1 << 2 = 4, so only layer 2 is drawn.
		Assert.Equal(1 << 2, Camera.main.cullingMask);
	}

	[Fact]
	public void TheThirdDoorWhitesOutDeletesTheSaveAndLoadsTheThirdDoor() {
		// The first run has no save. It checks the white-out in the same frame as the door is
		// used: white background and only layer 11 (1 << 11 = 2048) drawn.
		Play.Run("Subway", Start + "goto 80 0 28\nlook ThirdDoor\npress E\n");
		Assert.Equal(Color.white, Camera.main.backgroundColor);
		Assert.Equal(1 << 11, Camera.main.cullingMask);
		Assert.False(Runner.Named("WeaponCamera").GetComponent<Camera>().enabled);
		// The second run saves first, so the ending's deletion of the save shows as HasSaved = 0
		// in the ThirdDoor scene.
		string output = Play.Run("Subway", Start + Save + "goto 80 0 28\nlook ThirdDoor\npress E\nwait 0.5\nscreen\nprefs\n");
		string third = Play.After(output, "[achievement] cheev_stay");
		Assert.Contains("[scene] ThirdDoor", third);
		Assert.Contains("[screen] HasSaved = 0", third);
		Assert.Contains("[screen] camera Main Camera at (0, 2, 0)", third);
	}

	[Fact]
	public void TheArtefactEndsBlackModeAndPutsThePlayerAtItsExit() {
		// Debug mode plus Alpha9 puts the game in black mode. The artefact is shown and the screen
		// dumped before it is used, then again after 1 s.
		string output = Play.Run("Subway", Start + DebugKeys + "press Alpha9\nframes 2\nshow Artfact\nscreen\n"
			+ "goto 70 0 38.5\nlook Artfact\npress E\nwait 1\nshow _Player\nscreen\n");
		// Only the artefact's own dump lines, which run up to the next camera dump, are searched.
		// It was visible during black mode.
		Assert.Contains("[screen]   MeshRenderer", Play.After(output, "[screen] Artfact").Split("[screen] camera")[0]);
		Assert.Contains("[sound] blackradio on BlackRadio", output);
		Assert.Contains("[screen] GUITexture BlackMask", output);
		var life = Runner.Named("_Player").GetComponent<PlayerLife>();
		Assert.False(life.isBlack);
		Assert.Null(Runner.Named("BlackMask"));
		Assert.False(Runner.Named("Artfact").GetComponent<Renderer>().enabled);
		// The first _Player position printed after the use is the exact exit point.
		Assert.Equal(new Vector3(-144.58f, 19.76f, 64.25f), Play.Positions(output, "_Player")[0]);
	}

	[Fact]
	public void AchievementsOfDifferentCallersReachSteam() {
		// Reads the pamphlet with five presses 0.3 s apart. It then uses the shower and steps to z
		// 2.2, and finally uses the third door.
		string output = Play.Run("Subway", Start + "goto -14 0 30\nlook Pamphlet\n" + string.Concat(Enumerable.Repeat("press E\nwait 0.3\n", 5))
			+ "goto -26 0 0\nlook Shower\npress E\ngoto -26 0 2.2\nwait 0.5\n" + "goto 80 0 28\nlook ThirdDoor\npress E\nwait 0.5\n");
		// Assert.Single needs each achievement exactly once as a whole line, so a repeated report
		// fails as well.
		foreach (string id in new[] { "cheev_read", "cheev_shower", "cheev_stay" })
			Assert.Single(output.Split('\n'), l => l == "[achievement] " + id);
	}

	[Fact]
	public void ShiftScrollLockArmsScreenshotsThatRAndGWrite() {
		// The "N" format gives 32 hex digits with no hyphens, so each run gets its own empty
		// folder.
		string dir = Path.Combine(Path.GetTempPath(), "shots-" + Guid.NewGuid().ToString("N")), was = Environment.CurrentDirectory;
		Directory.CreateDirectory(dir);
		// The screenshots are expected in the current directory, so it points at the temp folder
		// until the finally block.
		Environment.CurrentDirectory = dir;
		try {
			// G is pressed once before any Shift+ScrollLock arming. The checks then expect exactly
			// two files in the folder.
			Play.Run("Subway", "wait 1\npress G\nhold LeftShift\npress ScrollLock\nrelease LeftShift\npress R\npress G\n"
				+ "hold LeftShift\npress ScrollLock\nrelease LeftShift\npress R\n");
			// A PNG has its IHDR width and height as big-endian 4-byte values at bytes 16 to 23.
			// Only the low two bytes of each are combined, which is enough below 65536. For
			// example, 2560 = 0x0A00, with b[2] = 0x0A and b[3] = 0.
			var sizes = Directory.GetFiles(dir).OrderBy(f => f).Select(f => File.ReadAllBytes(f).Skip(16).Take(8).ToArray())
				.Select(b => (b[2] << 8 | b[3], b[6] << 8 | b[7]));
			Assert.Equal(new[] { (2560, 1440), (1280, 720) }, sizes);
			// [^15..] keeps the last 15 characters, the length of "Screenshot1.png", so any prefix
			// before the counter is ignored.
			Assert.Equal(new[] { "Screenshot1.png", "Screenshot2.png" }, Directory.GetFiles(dir).Select(f => Path.GetFileName(f)[^15..]).OrderBy(f => f));
		} finally {
			// The old directory is restored before the recursive delete, so later tests do not run
			// inside a removed folder.
			Environment.CurrentDirectory = was;
			Directory.Delete(dir, true);
		}
	}

	[Fact]
	public void DebugModeFliesTheCameraAndTheDebugKeysWork() {
		// Steps: Insert with debug off, the debug chord, Insert into fly mode, 1 s of W, Insert to
		// land. Then a run of debug keys, a prefs dump, and the chord again to leave debug.
		string output = Play.Run("Subway", Start + "press Insert\nframes 2\nscreen\n" + DebugKeys + "screen\npress Insert\nframes 2\nscreen\n"
			+ "hold W\nwait 1\nrelease W\npress Insert\nframes 2\nshow _Player\nhold LeftShift\npress Q\nrelease LeftShift\npress Z\npress X\npress V\npress M\npress G\npress Return\nframes 1\nprefs\n"
			+ DebugKeys + "screen\n");
		// Skip(1) drops the text before the first camera dump. Each element then starts with the
		// camera's name.
		string[] screens = output.Split("[screen] camera").Skip(1).ToArray();
		Assert.StartsWith(" Main Camera", screens[0]);
		Assert.DoesNotContain("DEBUG", screens[0]);
		Assert.Contains("GUIText Debug: DEBUG", screens[1]);
		Assert.StartsWith(" FlyCamera at (0, 2, 0)", screens[2]);
		Vector3 landed = Play.Positions(output, "_Player")[0];
		// The precision of 1 compares the landed position to one decimal place.
		Assert.Equal(10f, landed.z, 1);
		Assert.Equal(1f, landed.y, 1); // a metre above the floor under the camera
		Assert.DoesNotContain("DEBUG", screens[3]);
		// The prefs dump is taken after the debug keys, so these values come from those keys.
		foreach (string pref in new[] { "HasSaved = 1", "PressedGo = 1", "PlayerZ = 10", "TimePlayed = 120" })
			Assert.Contains("[screen] " + pref, output);
		// Difficulty and volume are compared together as one tuple: (0, 0f).
		Assert.Equal((0, 0f), (OptionsMenu.difficulty, OptionsMenu.vol));
		Assert.True(GameObject.FindWithTag("Player").GetComponent<PlayerLife>().invin);
		Assert.True(Runner.Named("Radio3").GetComponent<AudioSource>().mute);
		Assert.False(InterAction.isBug);
	}
}
