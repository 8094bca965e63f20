/*
 * Runs the Subway scene through scripts that stand the player at fixed spots and press E on named
 * objects. It checks the sounds, the `show` texts and the final component state of the shuttle
 * arrival, the lifts, fuses, servers, engine, canisters, survey pod, announcements and the
 * switching of far objects. Saved writes prefs that mark a game as saved, so a run can start from
 * a loaded state without the shuttle flight. Texts and Listed read printed output, while Text
 * reads a live TextMesh after the run.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ShipSystemsTests {
	const string Start = "wait 2.5\n";
	// Goes to a standing spot and uses each thing in turn.
	static string Use(string spot, params string[] things) => "goto " + spot + "\n" + string.Concat(things.Select(t => "look " + t + "\npress E\n"));
	const string AuxPower = "goto 76.5 0 -60\nlook AuxCover\npress E\nwait 0.5\n";
	static readonly string[] AuxButtons = { "Aux0", "Aux1", "Aux2", "Aux3" };
	// What `show` printed of an object: its texts, or the lines of its first listing.
	static string[] Texts(string output, string name) =>
		Regex.Matches(output, @"\[screen\] " + name + @" active.*\n\[screen\]   text: (.*)").Select(m => m.Groups[1].Value).ToArray();
	/// <summary>
	/// Listing stops at the first line without the indented `[screen]   ` prefix. A name that was
	/// never shown gives an empty string, because After returns "" then.
	/// </summary>
	static string Listed(string output, string name) =>
		string.Join("\n", Play.After(output, "[screen] " + name + " active").Split('\n').Skip(1).TakeWhile(l => l.StartsWith("[screen]   ")));
	static string Text(string name) => Runner.Named(name).GetComponent<TextMesh>().text;
	/// <summary>
	/// It sets PLAYERPREFS_PATH itself so that DeleteAll and every SetInt land in the new file
	/// before Play.Run is given the path. Each pair becomes an int key next to HasSaved = 1.
	/// </summary>
	static string Saved(params (string key, int value)[] prefs) {
		string path = Play.NewPrefs();
		Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", path);
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("HasSaved", 1);
		foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
		return path;
	}

	[Fact]
	public void TheShuttleFliesThePlayerInAndTheBusDoorLetsThemOutButASavedGameStartsDocked() {
		// At frame 30 the player still rides in at z near -1. By 1.5 s later they stand at the
		// origin, and the bus door is used about 12 s into the run.
		string output = Play.Run("Subway", "frames 30\nshow _Player\nwait 1.5\nshow _Player\nwait 10.5\nlook BusDoor\npress E\nframes 2\n");
		var at = Play.Positions(output, "_Player");
		Assert.Equal(-1, at[0].z, 1);
		Assert.Equal(Vector3.zero, at[1]);
		foreach (var sound in new[] { "shuttleflight on Shuttle", "gateopen on GateSound1", "gateclose on GateSound1", "gateopen on GateSound2", "announcement0 on Speaker", "busdoor on BusDoor" })
			Assert.Contains("[sound] " + sound, output);
		Assert.Null(Runner.Named("_Player").transform.parent);
		Assert.NotNull(Runner.Named("_Shuttle_"));
		Assert.Equal(Color.green, Runner.Named("DockLamp").GetComponent<Light>().color);
		Assert.NotEqual(0, Camera.main.cullingMask & 1 << 8);

		string saved = Play.Run("Subway", "frames 60\nshow Shuttle\n", Saved());
		Assert.DoesNotContain("shuttleflight", saved);
		Assert.Equal(0, Play.Positions(saved, "Shuttle")[0].z, 2);
		Assert.Equal("Untagged", Runner.Named("BusDoor").tag);
		Assert.NotNull(Runner.Named("_Shuttle_"));
	}

	[Fact]
	public void TheLiftsCarryThePlayerToTheirStopsAndTheUpLiftShowsItsGhostOnce() {
		// Walking forward for 2.5 s from 62 0 -30 puts the player on the up lift. The second leg
		// walks off at height 4 onto the down lift, which has 5 s to bring them to 0.
		const string Up = "goto 62 0 -30\nhold W\nwait 2.5\nrelease W\nshow _Player\nshow LiftGhost\n";
		string output = Play.Run("Subway", Start + Up + "goto 66 4 -25\nhold W\nwait 1\nrelease W\nwait 5\nshow _Player\n");
		var at = Play.Positions(output, "_Player");
		Assert.Equal(4, at[0].y, 1);
		Assert.Equal(0, at[1].y, 1);
		Assert.Contains("MeshRenderer", Listed(output, "LiftGhost"));
		// Both lifts record their use in prefs. A saved game with LiftUp = 1 still lifts the
		// player, but LiftGhost then lists no MeshRenderer.
		Assert.Equal(new[] { 1, 1 }, new[] { PlayerPrefs.GetInt("LiftUp"), PlayerPrefs.GetInt("LiftDown") });

		string again = Play.Run("Subway", Start + Up, Saved(("LiftUp", 1)));
		Assert.Equal(4, Play.Positions(again, "_Player")[0].y, 1);
		Assert.DoesNotContain("MeshRenderer", Listed(again, "LiftGhost"));
	}

	[Fact]
	public void TheWrongFuseFallsOutAndTheRealFuseBringsThePowerBack() {
		string output = Play.Run("Subway", "wait 15\nshow CeilingLight\n" + Use("50 0 -22", "WrongFuse") + "wait 1\nshow WrongFuse\n"
			+ Use("20 0 -14", "Fuse") + "frames 2\n" + Use("24 0 -14", "RealFuse") + "wait 0.5\n");
		Assert.Contains("[sound] powerdown on PowerSound", output.Split("[screen] CeilingLight")[0]);
		Assert.DoesNotContain("Light", Listed(output, "CeilingLight"));
		Assert.True(Play.Positions(output, "WrongFuse")[0].y < 0.5f);
		var lights = Runner.Named("_Game").GetComponent<LightManager>();
		Assert.True(lights.isOn && lights.canPowerOutage && Runner.Named("CeilingLight").GetComponent<Light>().enabled);
		Assert.False(Runner.Named("_Game").GetComponent<StoredItems>().items[4]);
		Assert.Equal(1000, Runner.Named("5Fuse").GetComponent<InventoryButton>().posi);
	}

	[Fact]
	public void WithAllThreeServersInstalledTheNavigationIsBack() {
		string[] number = { "One", "Two", "Three" };
		// Servers 1 to 3 are picked up at x = 28, 32 and 36 on z = -14, then fitted in the same
		// order from z = -15, with two frames after each fit.
		string pick = string.Concat(Enumerable.Range(0, 3).Select(i => Use($"{28 + 4 * i} 0 -14", $"Server{i + 1}Prop")));
		string fit = string.Concat(Enumerable.Range(0, 3).Select(i => Use($"{28 + 4 * i} 0 -15", "Server" + number[i]) + "frames 2\n"));
		string output = Play.Run("Subway", Start + "show NavDestination\n" + pick + fit + "wait 5\nshow NavDestination\n");
		Assert.Equal(new[] { "ERROR: Navigation Server Offline", "Destination: \\nNo Coordinates" }, Texts(output, "NavDestination"));
		Assert.Equal(3, Regex.Matches(output, @"\[sound\] serverin on Server").Count);
	}

	[Fact]
	public void TheEngineComesToHalfThenFullAndTheAuxButtonsCountUntilReset() {
		// Eight cells, four levers and three debris come first; then EngineScreen0 is shown.
		// Opening the door and using three sliders gives EnginePowerA 100% and EnginePowerB 50%.
		// Slider3 and the aux panel follow, with only Aux0 and Aux1 pressed before AuxReset.
		string output = Play.Run("Subway", Start + Use("51.4 0 -60", Enumerable.Range(0, 8).Select(i => "Cell" + i).ToArray()) + "wait 1.5\n"
			+ Use("56.75 0 -60", "Lever0", "Lever1", "Lever2", "Lever3") + "wait 0.5\n" + Use("61.6 0 -60", "Debris0", "Debris1", "Debris2") + "wait 3\n"
			+ "show EngineScreen0\n" + Use("71 0 -60", "EngineDoor") + "wait 0.6\n" + Use("66.6 0 -60", "Slider0", "Slider1", "Slider2") + "show EnginePowerA\nshow EnginePowerB\n"
			+ "look Slider3\npress E\nwait 2\n" + AuxPower + Use("76.5 0 -60", "Aux0", "Aux1", "AuxReset") + "wait 0.2\nshow AuxButton\n");
		Assert.Equal(new[] { "" }, Texts(output, "EngineScreen0"));
		Assert.Contains("[sound] goopfill on FuelTank", output.Split("[screen] EngineScreen0")[0]);
		Assert.Equal(new[] { "100%", "50%" }, Texts(output, "EnginePowerA").Concat(Texts(output, "EnginePowerB")));
		Assert.Contains("[sound] engine on EngineSound", Play.After(output, "[sound] announcement13 on Speaker"));
		Assert.Equal(new[] { "ENGINE ONLINE", "Engine A - Active", "Load: 100/100", "Engine: \n100/100", "100%" },
			new[] { "EngineScreen0", "TheEngineA", "EngLoad", "BridgeEngine", "EnginePowerB" }.Select(Text));
		Assert.True(Runner.Named("Gear0").GetComponent<Gears>().enabled);
		Assert.Equal(1, SaveGame.saveG.engineFinished);
		// With just two of the four Aux buttons pressed before AuxReset, surveyFinished stays
		// false.
		Assert.Equal(new Vector3(76, 1.2f, -58.5f), Play.Positions(output, "AuxButton")[0]);
		Assert.False(AuxPowerReset.surveyFinished);
	}

	[Fact]
	public void TheCanistersReadyTheMedPod() {
		string output = Play.Run("Subway", Start + Use("50 0 -42", "CannisterRight") + "frames 2\n" + Use("54 0 -42", "LeftCannister") + "frames 2\n");
		Assert.Equal("Cryo-chamber B: <color=#00ff00ff>Ready</color>\nAVAILABLE", Text("MedPodStatus"));
		Assert.Contains("[sound] announcement14 on Speaker", output);
		Assert.False(Runner.Named("RightCanisterProp").activeSelf);
		Assert.True(Runner.Named("WarnText3").GetComponent<Renderer>().enabled);
		Assert.Equal(1, SaveGame.saveG.canisterFinished);
	}

	[Fact]
	public void WithAuxPowerTheSurveyPodPatrolsComesHomeAndDocksThenDeploys() {
		// PodPatrol leaves PodStatus at Docked before aux power. After the panel and all four Aux
		// buttons it starts the survey; PodHome docks the pod within 6 s, and PodDeploy leaves it
		// Deployed.
		string output = Play.Run("Subway", Start + Use("81 0 -60", "PodPatrol") + "wait 1\nshow PodStatus\n" + AuxPower + Use("76.5 0 -60", AuxButtons)
			+ Use("81 0 -60", "PodPatrol") + "wait 3\nshow PodStatus\nlook PodHome\npress E\nwait 6\nshow PodStatus\nlook PodDeploy\npress E\nwait 1\n");
		Assert.Equal(new[] { "Docked", "Survey in progress", "Docked" }, Texts(output, "PodStatus"));
		Assert.Contains("[achievement] cheev_survey", output);
		Assert.Equal("Deployed", Text("PodStatus"));
		Assert.True(Runner.Named("Parachute").GetComponent<Renderer>().enabled);
	}

	// on Hard the turret kills in about 4 s and the fourth death blacks the player out, 7 s into the 8 s patrol
	[Fact]
	public void TheSurveyPodDocksWhenThePlayerBlacksOutOnPatrol() {
		// After three stays at the turret spot the aux panel is powered, and the player returns
		// there around the PodPatrol press, so the patrol is running when the blackout comes.
		string die = "goto 45 0 76\nwait 12\n";
		Play.Run("Subway", Start + die + die + die + AuxPower + Use("76.5 0 -60", AuxButtons) + "goto 45 0 76\nwait 4\n"
			+ Use("81 0 -60", "PodPatrol") + "goto 45 0 76\nwait 14\n", Play.Prefs(("TheDifficulty", 3)));
		Assert.True(Runner.Named("_Player").GetComponent<PlayerLife>().isBlack);
		Assert.Equal("Docked", Text("PodStatus"));
	}

	[Fact]
	public void TheAnnouncementsFollowTheShipsProgressAndAmbientSoundsPlayBetween() {
		string output = Play.Run("Subway", "wait 185\n", Saved(("EngineFinished", 1)));
		Assert.Equal(2, Regex.Matches(output, @"\[sound\] announcement15 on Speaker").Count);
		Assert.DoesNotContain("announcement8", output);
		Assert.Contains("[sound] ambient1 on AmbientSounds", output); // its first try, a 3 in 4 chance (seeded)
		Assert.Equal("Engine A - Active", Text("TheEngineA"));
	}

	[Fact]
	public void ThePropsRunForAMinuteAndFarThingsSwitchOffAndNearThingsOn() {
		// The gotos take the player far from FarMachine and back, so it is printed both inactive
		// and active. The 40 s at the origin looking at Beaker then lets the props run.
		string output = Play.Run("Subway", Start + "show FarMachine\ngoto 51 0 -60\nwait 2\ngoto 70 0 -85\nwait 2\ngoto 70 0 -88\nwait 1\n"
			+ "goto 84 0 -86\nwait 2\ngoto 84 0 -90\nwait 1\ngoto 86 0 -86\nwait 1\ngoto 86 0 -89\nwait 2\ngoto 90 0 -90\nwait 2\nshow FarMachine\n"
			+ "goto 0 0 0\nlook Beaker\nwait 40\n");
		Assert.Contains("[screen] FarMachine active=False", output);
		Assert.Contains("[screen] FarMachine active=True", output);
		Assert.Contains("[sound] scannerbeep on Scanner", output);
		Assert.Contains("[sound] canhit", output);
		Assert.Equal(1, PlayerPrefs.GetInt("SeenLog"));
		Assert.Equal(100, Camera.main.farClipPlane);
		Assert.Null(Runner.Named("LooseDebris"));
		Assert.Null(Runner.Named("Sign"));
		Assert.Equal("DON'T SLEEP", Text("BookText"));
		var engine = Runner.Named("EngineSound").GetComponent<AudioSource>();
		Assert.True(engine.volume > 0.9f && !engine.mute);
	}
}
