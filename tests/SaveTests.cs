/*
 * Checks state that must outlive a run: one Play.Run acts in the ship and ends through the pause
 * menu's SaveQuit, and a second run on the same prefs path reads back what was stored. Other tests
 * run on empty prefs, or on prefs written beforehand as the title screen would leave them, and
 * read the result from printed screens and from objects found by Runner.Named.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Save and load, the pause screen and the options applied in the ship (host/Scenes/ShipPause.cs).
public class SaveTests {
	const string Start = "wait 2.5\n";
	/// <summary>
	/// Escape opens the pause menu and two frames let it draw. The 1 s wait after SaveQuit covers
	/// the switch to the Intro scene that the tests look for.
	/// </summary>
	const string SaveQuit = "press Escape\nframes 2\nclick SaveQuit\nwait 1\n";

	[Fact]
	public void WhatWasDoneAndSavedByTheSaveAndQuitItemComesBackAtTheNextStart() {
		string prefs = Play.NewPrefs();
		string first = Play.Run("Subway", Start + "look PistolGun\npress E\nwait 0.5\ngoto 12 0 -14\nlook FlashlightProp\npress E\nframes 2\n"
			+ "goto -14 0 20\nlook Sheet\npress E\nwait 0.5\npress E\nwait 0.5\ngoto -18 0 30\nlook audiolog\npress E\nwait 0.5\n"
			+ "goto -18 0 0\nlook Dresser\npress E\nwait 0.5\ngoto 20 0 29\nlook NavButton\ngoto 23 0 29\npress E\nwait 0.5\n"
			+ "goto 3 0 -6\nlook Beaker\nframes 2\n" + SaveQuit, prefs);
		Assert.Contains("[scene] Intro", first);
		string second = Play.Run("Subway", "wait 3\nshow _Player\n", prefs);
		Vector3 at = Play.Positions(second, "_Player")[0];
		// The last goto before the save was 3 0 -6, so the loaded player must stand there exactly;
		// the yaw checked next is the one left by looking at Beaker before the save.
		Assert.Equal(new Vector3(3, 0, -6), at);
		Assert.InRange(Runner.Named("_Player").transform.eulerAngles.y, 350f, 351f);
		var game = Runner.Named("_Game");
		Assert.True(Runner.Named("_Player").GetComponent<vp_FPSPlayer>().hasGun);
		Assert.True(game.GetComponent<SaveGame>().hasFlashlight);
		Assert.True(game.GetComponent<StoredPages>().pages[0]);
		Assert.True(game.GetComponent<StoredLogs>().logz[0]);
		Assert.True(Runner.Named("Dresser").GetComponentInChildren<GrateMove>().move);
		Assert.Equal(1, game.GetComponent<SaveGame>().pressedGo);
	}

	[Fact]
	public void TheWeaponOutAtTheSaveIsOutAfterTheLoad() {
		string prefs = Play.NewPrefs();
		Play.Run("Subway", Start + "look PistolGun\npress E\nwait 0.5\nlook Gun2\npress E\nwait 0.5\n" + SaveQuit, prefs);
		string output = Play.Run("Subway", "wait 3\npress Mouse0\nwait 0.5\n", prefs);
		Assert.Equal(2, Runner.Named("_Player").GetComponent<vp_FPSPlayer>().CurrentWeaponID);
		Assert.Contains("[sound] 2Gun2Fire", output);
	}

	[Fact]
	public void AFirstStartHasNoSaveAndTheShipAsItStarts() {
		string output = Play.Run("Subway", Start + "prefs\n");
		Assert.Contains("[screen] HasSaved = 0", output);
		Assert.Contains("[sound] shuttleflight on Shuttle", output);
		Assert.False(Runner.Named("_Player").GetComponent<vp_FPSPlayer>().hasGun);
		Assert.True(Runner.Named("_Game").GetComponent<LightManager>().isOn);
	}

	[Fact]
	public void EscapeOrPausePausesWhenAllowedAndTheItemsResumeOrSaveAndQuit() {
		// Four screens are taken. At 1 s Escape does not pause yet; at 2.5 s it pauses; a second
		// Escape unpauses. After that, P pauses and Resume resumes, and finally P and SaveQuit
		// leave for Intro with HasSaved = 1.
		string output = Play.Run("Subway", "wait 1\npress Escape\nframes 2\nscreen\nwait 1.5\npress Escape\nframes 2\nscreen\npress Escape\nframes 2\nscreen\n"
			+ "press P\nframes 2\nclick Resume\nwait 0.5\nscreen\npress P\nframes 2\nclick SaveQuit\nwait 1\nprefs\n");
		string[] s = output.Split("[screen] camera").Skip(1).ToArray();
		Assert.DoesNotContain("PauseText", s[0]);
		Assert.Contains("GUIText PauseText: Paused", s[1]);
		Assert.Contains("GUIText Resume: Resume", s[1]);
		Assert.DoesNotContain("PauseText", s[2]);
		Assert.DoesNotContain("PauseText", s[3]);
		Assert.Contains("[scene] Intro", s[3]);
		Assert.Contains("[screen] HasSaved = 1", s[3]);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void TheTitlesSettingsAreAppliedInTheShip() {
		// TheDifficulty 3 must read back as Options.difficulty 2, and CamFOV 100 shows on screen
		// as fov 68. Holding Mouse1 brings it down to 34.
		string prefs = Play.Prefs(("TheDifficulty", 3), ("CamFOV", 100f), ("SndVolume", 0.5f), ("MotionBlur", 1), ("SSAO", 1), ("Bloom", 0), ("DepthField", 0));
		string output = Play.Run("Subway", Start + "screen\nshow Main Camera\nhold Mouse1\nframes 2\nscreen\n", prefs);
		string[] s = output.Split("[screen] camera").Skip(1).ToArray();
		Assert.Contains("fov 68", s[0]);
		Assert.Contains("fov 34", s[1]);
		// Only the Main Camera listing, cut at the next camera screen, is searched, so components
		// printed for other objects do not count.
		string cam = Play.After(output, "[screen] Main Camera active").Split("[screen] camera")[0];
		Assert.Contains("SSAOPro", cam);
		Assert.Contains("AmplifyMotionEffect", cam);
		Assert.DoesNotContain("Bloom", cam);
		Assert.DoesNotContain("DepthOfField34", cam);
		Assert.Equal(2f, Options.difficulty);
		Assert.Equal(0.5f, AudioListener.volume);
	}
}
