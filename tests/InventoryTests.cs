/*
 * Checks the inventory through scripted Subway sessions: when Tab may open it, how collected items
 * take slots that survive a save, how using items from the grid works, the counts and the
 * achievements they give, the flashlight, and the power cut after the fuse is fixed. Collect picks
 * up a fixed set of items in order. Open toggles the inventory and waits two frames for it to
 * redraw. Slot positions are read from show dumps, and light state from Lit after the run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class InventoryTests {
	const string Start = "wait 2.5\n", Open = "press Tab\nframes 2\n";
	static string[] Screens(string output) => output.Split("[screen] camera").Skip(1).ToArray();
	/// <summary>
	/// True when the named object's Light component is enabled.
	/// </summary>
	static bool Lit(string name) => Runner.Named(name).GetComponent<Light>().enabled;
	// Picks up, in turn, page 0, the pamphlet (read through), the flashlight, the pistol and the first audiolog.
	const string Collect = "goto -14 0 20\nlook Sheet\npress E\nframes 2\npress E\nframes 2\n"
		+ "goto -14 0 30\nlook Pamphlet\npress E\nframes 2\npress E\npress E\npress E\nframes 2\n"
		+ "goto 12 0 -14\nlook FlashlightProp\npress E\nframes 2\ngoto 0 0 0\nlook PistolGun\npress E\nwait 0.5\n"
		+ "goto -18 0 30\nlook audiolog\npress E\nframes 2\n";

	[Fact]
	public void InventoryKeyOpensAndClosesItFreeingTheCursorButNotWhilePausedReadingOrPlayingTheArcade() {
		// Steps: Tab while paused, Tab while reading a page, Tab in the arcade, then Tab after
		// leaving it. That opens the inventory, the next Tab closes it, and a Tab followed by
		// Escape closes it again before a dump. A last Tab opens it.
		string output = Play.Run("Subway", Start + "press P\nframes 2\n" + Open + "screen\npress P\nframes 2\n"
			+ "goto -14 0 20\nlook Sheet\npress E\nframes 2\n" + Open + "screen\n"
			+ "goto 4 0 6\nlook ArcadeCabinet\npress E\nwait 3\n" + Open + "screen\npress E\nwait 1\n"
			+ Open + "screen\n" + Open + "screen\n" + Open + "press Escape\nframes 2\nscreen\n" + Open);
		string[] s = Screens(output);
		Assert.Contains("[sound] paperout", Play.After(output, "[sound] paper on Page0"));
		Assert.Contains("GUIText PauseText: Paused", s[0]);
		Assert.Contains("ArcadeStatus: Wave: 1", s[2]);
		Assert.Contains("GUITexture InventoryBackground", s[3]);
		// One page read and no logs give 1/30 and 0/14.
		Assert.Contains("GUIText InventoryCount: Audiologs: 0/14\\nPages: 1/30", s[3]);
		// Only the dump after the arcade shows the inventory.
		Assert.All(s.Where((x, i) => i != 3), x => Assert.DoesNotContain("InventoryBackground", x));
		// The final Tab left the inventory open, so the cursor is free and visible.
		Assert.Equal(CursorLockMode.None, Cursor.lockState);
		Assert.True(Cursor.visible);
	}

	[Fact]
	public void CollectedItemsKeepTheirSlotsAcrossASaveAndAreUsedFromTheGrid() {
		// One new prefs file carries the save from the first run into the second.
		string prefs = Play.NewPrefs();
		Play.Run("Subway", Start + Collect + "goto 0 0 0\nlook Gun2\npress E\nwait 0.5\ngoto 16 0 19\nlook SaveGam\npress E\nframes 1\n", prefs);
		string[] slots = { "1Sheet0", "7Pamphlet", "3Flashlight", "2Pistol", "4Audiolog0", "2Shotgun" };
		string output = Play.Run("Subway", Start + Open + string.Concat(slots.Select(n => "show " + n + "\n"))
			+ "click 1Sheet0\nframes 2\nscreen\npress Escape\nframes 2\nclick 7Pamphlet\nframes 2\nscreen\npress E\npress E\npress E\nframes 2\n"
			+ "click 3Flashlight\nframes 2\nclick 4Audiolog0\nwait 0.5\nscreen\n" + Open + "click 2Pistol\nwait 0.5\n", prefs);
		// Slot i is expected at x = 0.37 + 0.03i, so 1Sheet0 is at 0.37 and 2Shotgun at 0.52, to 2
		// decimals.
		for (int i = 0; i < slots.Length; i++)
			Assert.Equal(0.37f + 0.03f * i, Play.Positions(output, slots[i])[0].x, 2);
		string[] s = Screens(output);
		Assert.Contains("GUITexture Page0", s[0]);
		Assert.Contains("GUITexture PampPage0", s[1]);
		Assert.Contains("[sound] flashlightoff on PlayerFlashlight", output); // the dark saved ship lit it at the start
		Assert.Contains("[sound] voice1 on Tape", Play.After(output, "flashlightoff"));
		Assert.DoesNotContain("InventoryBackground", s[2]);
		// Clicking the pistol's slot selects weapon 1 and closes the inventory.
		Assert.Equal(1, Runner.Named("_Player").GetComponent<vp_FPSPlayer>().CurrentWeaponID);
		Assert.False(Runner.Named("_Game").GetComponent<Inventory>().show);
	}

	[Fact]
	public void ClicksInTheOpenInventoryNeitherFireNorCharge() {
		// Clicks inside the open inventory, then holds the fire button for 1.2 s.
		string output = Play.Run("Subway", Start + "look PistolGun\npress E\nwait 0.5\n" + Open + "click 100 100\nhold Mouse0\nwait 1.2\n");
		Assert.DoesNotContain("1PistolFire", output);
		Assert.True(Runner.Named("_Game").GetComponent<Inventory>().show);
		Assert.Equal(0, Runner.Named("_Player").GetComponent<vp_FPSPlayer>().fireGuage);
	}

	[Fact]
	public void AllPagesAndAudiologsCountedGiveTheirAchievements() {
		// Sheet i is at x = -14 - 2i and is read and closed. Audiolog i is at x = -18 - 3i. That
		// makes 30 pages and 14 logs.
		string pages = "goto -14 0 20\nlook Sheet\n" + string.Concat(Enumerable.Range(0, 30).Select(i => $"goto {-14 - 2 * i} 0 20\npress E\nframes 2\npress E\nframes 2\n"));
		string logs = "goto -18 0 30\nlook audiolog\n" + string.Concat(Enumerable.Range(0, 14).Select(i => $"goto {-18 - 3 * i} 0 30\npress E\nframes 2\n"));
		string output = Play.Run("Subway", Start + pages + logs + "wait 2\n" + Open + "screen\n");
		Assert.Contains("[achievement] cheev_page", output);
		Assert.Contains("[achievement] cheev_log", output);
		Assert.Contains("GUIText InventoryCount: Audiologs: 14/14\\nPages: 30/30", output);
	}

	[Fact]
	public void FlashlightKeyTogglesItAndItsWeaponLightAndTheDarkShipKeepsSomeLightsOn() {
		string prefs = Play.NewPrefs();
		// Points PlayerPrefs at a new file before writing HasSaved, so the run loads this state.
		System.Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", prefs);
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("HasSaved", 1); // a saved game whose fuse is not fixed: the ship is dark
		string output = Play.Run("Subway", Start + "goto 12 0 -14\nlook FlashlightProp\npress E\nframes 2\nscreen\npress F\nframes 2\nscreen\n"
			+ "show WeaponLight\nshow EmergencyLight\nshow CeilingLight\npress F\nframes 2\n", prefs);
		string[] s = Screens(output);
		// The reminder shows once the flashlight is picked up, and the F press hides it.
		Assert.Contains("GUIText ReminderText: Press F to use the flashlight.", s[0]);
		Assert.DoesNotContain("Reminder", s[1]);
		Assert.Contains("[sound] flashlighton on PlayerFlashlight", output);
		// Each search runs only up to the next shown object, so a Light is looked for in
		// WeaponLight's and EmergencyLight's own dump lines.
		Assert.Contains("[screen]   Light", Play.After(output, "[screen] WeaponLight").Split("[screen] Emergency")[0]);
		Assert.Contains("[screen]   Light", Play.After(output, "[screen] EmergencyLight").Split("[screen] Ceiling")[0]);
		Assert.DoesNotContain("[screen]   Light", Play.After(output, "[screen] CeilingLight"));
		Assert.Contains("[sound] flashlightoff on PlayerFlashlight", output);
		// The second F turns off the flashlight, its weapon light and the emergency light.
		Assert.False(Lit("WeaponLight") || Lit("EmergencyLight") || Lit("PlayerFlashlight"));
	}

	[Fact]
	public void AFittedServerLeavesTheGridWhichClosesTheGap() {
		// Reads a page, picks up both servers and the flashlight, then fits the first server.
		string output = Play.Run("Subway", Start + "goto -14 0 20\nlook Sheet\npress E\nframes 2\npress E\nframes 2\n"
			+ "goto 28 0 -14\nlook Server1Prop\npress E\nframes 2\ngoto 32 0 -14\nlook Server2Prop\npress E\nframes 2\n"
			+ "goto 12 0 -14\nlook FlashlightProp\npress E\nframes 2\ngoto 28 0 -15\nlook ServerOne\npress E\nwait 0.5\n" + Open
			+ "show 6ServerTwo\nshow 3Flashlight\nscreen\n");
		Assert.Contains("[sound] serverin on ServerOne", output);
		// With the first server gone, the second server takes 0.40 and the flashlight moves to
		// 0.43. The gap has closed.
		Assert.Equal(0.40f, Play.Positions(output, "6ServerTwo")[0].x, 2);
		Assert.Equal(0.43f, Play.Positions(output, "3Flashlight")[0].x, 2);
		Assert.DoesNotContain("GUITexture 6ServerOne", output);
	}

	[Fact]
	public void OnceTheFuseIsFixedAHitOnThePlayerMayCutThePowerForAWhile() {
		// Walks forward into the fan for t seconds, steps back to z -34 and waits 2 s.
		static string Fan(float t) => $"goto 30 0 -32\nlook FanModel\nhold W\nwait {t}\nrelease W\ngoto 30 0 -34\nwait 2\n";
		// 0.9 s at the fan before the fuse is fixed, then 7.9 s after it, and 12 s more for the
		// power to return.
		string output = Play.Run("Subway", "wait 3.5\n" + Fan(0.9f) + "show CeilingLight\ngoto 20 0 -14\nlook Fuse\npress E\nframes 2\n"
			+ "goto 24 0 -14\nlook RealFuse\npress E\nwait 0.5\n" + Fan(7.9f) + "wait 12\n");
		// Everything before the ceiling light dump comes before the fuse: the player takes pain
		// there but no power cut.
		string before = output.Split("[screen] CeilingLight")[0];
		Assert.Contains("[sound] pain", before);
		Assert.DoesNotContain("powerdown", before);
		Assert.Contains("[sound] powerdown on PowerSound", Play.After(output, "[screen] CeilingLight"));
		// The fitted fuse's button is left at position 1000.
		Assert.Equal(1000, Runner.Named("5Fuse").GetComponent<InventoryButton>().posi);
		// After the 12 s wait, the ceiling light and the light manager are both on again.
		Assert.True(Lit("CeilingLight") && Runner.Named("_Game").GetComponent<LightManager>().isOn);
	}
}
