/*
 * Checks the ship's enemies, shootable props, damage, death and hallucinations by running scripted
 * sessions in Subway with prefs that set the difficulty. Prefs builds those prefs: the difficulty
 * alone, or, when a play time is given, a saved game with TimePlayed and GoneCrazy as well. Shoot
 * aims at a mark and fires, and Count tallies sound and achievement lines, so events are checked
 * as counts in the output. After each run, the checks read the scene it left through Runner.Named
 * and component fields.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The ship's enemies (host/Scenes/ShipEnemies.cs, z 50..95): robots, sentries, the droid, the cleaner, the pod
// spawners, shootable props, the player's death and the hallucinations.
public class EnemyTests {
	/// <summary>
	/// Picks up the pistol from the start spot. Any Shoot needs it first.
	/// </summary>
	const string Pistol = "wait 2.5\nlook PistolGun\npress E\nwait 0.5\n";
	const string Save = "goto 16 0 19\nlook SaveGam\npress E\nframes 1\n";
	/// <summary>
	/// Aims at the mark, fires, and leaves 0.4 s for the shot to land.
	/// </summary>
	static string Shoot(string mark) => "look " + mark + "\npress Mouse0\nwait 0.4\n";
	/// <summary>
	/// Splitting on a text gives one more piece than it has occurrences. For example, "a x b x"
	/// split on "x" gives 3 pieces, so 2. Matches do not overlap.
	/// </summary>
	static int Count(string output, string text) => output.Split(text).Length - 1;
	/// <summary>
	/// A played time of 0 or less gives the difficulty-only form.
	/// </summary>
	static string Prefs(int difficulty, float played = 0) => played > 0
		? Play.Prefs(("TheDifficulty", difficulty), ("HasSaved", 1), ("TimePlayed", played), ("GoneCrazy", 1)) : Play.Prefs(("TheDifficulty", difficulty));

	[Fact]
	public void RobotsAttackDieByShotOrSwitchCountASpreeAndStayDeadAfterALoad() {
		// One prefs file is used for both runs, so the second run loads the save made at the end
		// of the first.
		string prefs = Prefs(2);
		string output = Play.Run("Subway", Pistol + "goto -60 0 77.5\nwait 3\n" + Shoot("HunterEye") + Shoot("HunterEye")
			+ "goto -37 0 66\nwait 3.5\n" + Shoot("FlybotEye") + Shoot("Robot1") + Shoot("Robot2")
			+ "goto -28 0 68\nlook Thing\npress E\nwait 0.5\ngoto -24 0 68\nlook Thing2\npress E\nwait 0.5\n" + Save, prefs);
		// Text before the first pistol shot already holds a hit on the player, so the robots
		// attack first.
		Assert.Contains("on _Player", output.Split("1PistolFire")[0]);
		Assert.Contains("[sound] robothit on Enemy", output);
		Assert.Equal(3, Count(output, "robotexplode on RobotDebris(Clone)"));
		Assert.Contains("flybotexplode on FlybotParts(Clone)", output);
		Assert.Contains("[achievement] cheev_spree", output);
		Assert.Contains("switchoff on Thing2", output);
		Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<KillRobot>().Length);

		// Reloading the save made above: every shot robot and used switch stays gone, while
		// Robot3, which was never touched, is still there.
		Play.Run("Subway", "wait 1\n", prefs);
		Assert.All(new[] { "HunterEye", "FlybotEye", "Robot1", "Robot2", "Thing", "Thing2" }, m => Assert.Null(Runner.Named(m)));
		Assert.NotNull(Runner.Named("Robot3"));
	}

	[Theory]
	[InlineData(1, 1)]
	[InlineData(3, 2)]
	public void TheCameraAlarmsSpawnsByDifficultyAndDiesShotTheTurretFiresForgetsAndIsDisabled(int difficulty, int robots) {
		// Shoots the camera mark, walks into and out of the turret's line, uses Disable, walks
		// back in, and then uses DisableCamera.
		string output = Play.Run("Subway", Pistol + "show Laser\ngoto 25 0 76\nwait 0.2\n" + Shoot("CamMark") + "wait 0.6\n"
			+ "goto 45 0 76\nwait 1.5\ngoto 45 0 55\nwait 0.5\ngoto 45 0 76\nwait 0.5\n"
			+ "goto 18.5 0 19\nlook Disable\npress E\nwait 0.3\ngoto 45 0 76\nwait 2\ngoto 21 0 74\nlook DisableCamera\npress E\nframes 2\n", Prefs(difficulty));
		// Looks only at the Laser dump, up to the first sound line. A LineRenderer is present only
		// on difficulty 1.
		Assert.Equal(difficulty == 1, Play.After(output, "[screen] Laser").Split("[sound]")[0].Contains("LineRenderer"));
		Assert.Contains("[sound] sentrydeath on Shooter", output);
		// One robot spawns on difficulty 1 and two on difficulty 3, as the theory rows give.
		Assert.Equal(robots, Count(output, "robotspawn"));
		Assert.Equal(3, Count(output, "[sound] alarm on Shooter"));
		// Turret fire comes only before Disable is used, never after it.
		Assert.Contains("turretfire", output.Split("click on Disable")[0]);
		Assert.DoesNotContain("turretfire", output.Split("click on Disable")[1]);
		Assert.Equal(2, Runner.Named("TurretMark").transform.parent.GetComponent<AutoFire>().myLayer);
		Assert.Contains("[sound] camswitch on DisableCamera", output); // the shot camera's own switch still turns it off
	}

	// the droid speeds up by half its top speed a second: 5 on Easy, 15 on Hard
	[Theory]
	[InlineData(1, 1, 1.5)]
	[InlineData(3, 3, 4)]
	public void TheCleanerStopsOnInteractTheDroidBarksChasesAndBlowsUp(int difficulty, float minFirstSecond, float maxFirstSecond) {
		// Uses the cleaner and shows its text at intervals. It then moves near the droid and shows
		// the droid mark twice, 1 s apart.
		string output = Play.Run("Subway", "goto 12 0 88\nwait 2.5\nshow CleanerText\nlook CleanerLabel\npress E\nwait 2.5\n"
			+ "show CleanerText\nwait 1\nshow CleanerText\ngoto 5 0 75\nwait 1\nshow DroidMark\nwait 1\nshow DroidMark\nwait 4\n", Prefs(difficulty));
		Assert.Contains("text: Cleaning", Play.After(output, "[screen] CleanerText"));
		Assert.Contains("text: Standing by", Play.After(output, "[screen] CleanerText", 1));
		var at = Play.Positions(output, "CleanerText");
		// The first position differs from (12, 1, 90), so the cleaner moved. The second and third
		// positions match, so it stopped after being used.
		Assert.True(at[0] != new Vector3(12, 1, 90) && at[1] == at[2], "patrolled, then stopped");
		var droid = Play.Positions(output, "DroidMark");
		Assert.True(droid[1].z < droid[0].z && droid[0].z < 82, "chases");
		// From rest at z 82, half the top speed per second gives 0.5 × 2.5 × 1² = 1.25 m in the
		// first second on Easy, inside 1..1.5. On Hard it gives 0.5 × 7.5 = 3.75 m, inside 3..4.
		Assert.InRange(82 - droid[0].z, minFirstSecond, maxFirstSecond);
		// Bark, then the droid's blowup on Head, then the explosion: each is searched for after
		// the one before it.
		string chase = Play.After(output, "[sound] bark");
		Assert.Contains("[sound] droidblowup on Head", chase);
		Assert.Contains("[sound] explosion on DroidBlast(Clone)", Play.After(chase, "droidblowup"));
		Assert.Contains("[achievement] cheev_bomb", output);
	}

	// twelve spawners in the corner x 84..96, z 87..95, the player about 64 m away: a spawner rolls only when
	// the player is farther than 100 (Easy) or 50 m (Hard), and never on Peaceful; two loads give 24 rolls
	[Theory]
	[InlineData(0, false)]
	[InlineData(1, false)]
	[InlineData(3, true)]
	public void PodsSpawnOnlyFarFromThePlayerByDifficulty(int difficulty, bool spawns) {
		// Puts the player at (40, 0, 40) and gives two frames for the spawners to roll. The load
		// repeats this in a fresh scene.
		const string Far = "goto 40 0 40\nframes 2\n";
		string output = Play.Run("Subway", Far + "load Subway\n" + Far, Prefs(difficulty));
		// Only whether any pod spawned is checked, not how many.
		Assert.Equal(spawns, output.Contains("[sound] podspawn"));
	}

	// the turret hits the player for 1.5 s; each hit costs 1 (Easy) or 3 (Hard) of 20 lives, which come back
	[Theory]
	[InlineData(1, 0)]
	[InlineData(3, 0)]
	[InlineData(3, 12)]
	public void HitsLowerTheLivesByDifficultyWithMarkPainAndBloodAndTheyComeBack(int difficulty, float later) {
		// Stands in the turret line at (45, 0, 76) for 1.5 s, steps out to z 55, then waits the
		// given time.
		string output = Play.Run("Subway", "wait 2.5\ngoto 45 0 76\nwait 1.5\ngoto 45 0 55\nframes 1\nwait " + later + "\n", Prefs(difficulty));
		// Every sound line on _Player counts as one hit.
		int hits = Count(output, "on _Player");
		var life = Runner.Named("_Player").GetComponent<PlayerLife>();
		Assert.True(hits >= 2, hits + " hits");
		// For example, 3 hits on Hard give 20 - 9 = 11. After 12 s the lives are back to 20. The
		// check is to 3 decimals.
		Assert.Equal(later > 0 ? 20 : 20 - hits * (difficulty == 1 ? 1 : 3), life.lives, 3);
		// The hit mark and the blood overlay exist only right after the hits, not after the wait.
		Assert.Equal(later == 0, Runner.Named("HitMark(Clone)") != null);
		Assert.Equal(later == 0, life.blood.color.a > 0.01f);
	}

	[Fact]
	public void DyingClosesTheEyesRespawnsAndTheFourthDeathTurnsBlackUntilTheArtefact() {
		// Each round stands in the turret line for 12 s with a screen dump halfway, then prints
		// the player's position.
		string die = "goto 45 0 76\nwait 6\nscreen\nwait 6\nshow _Player\n";
		string output = Play.Run("Subway", "wait 2.5\n" + string.Concat(Enumerable.Repeat(die, 4)) + "show BlackMask\n"
			+ "goto 70 0 38.5\nlook Artfact\npress E\nwait 1\n", Prefs(3));
		// The first dump after a death shows a full-screen black texture.
		Assert.Contains("GUI DrawTexture (0,0 1281x720) black", Play.After(output, "[screen] camera"));
		// Every respawn puts the player back at z 0.
		Assert.All(Play.Positions(output, "_Player"), p => Assert.Equal(0, p.z, 1));
		Assert.Contains("[screen] BlackMask active=True", output);
		var life = Runner.Named("_Player").GetComponent<PlayerLife>();
		// Using the artefact ends black mode but leaves the death count at 4.
		Assert.False(life.isBlack);
		Assert.Equal(4, life.timesDied);
	}

	[Theory]
	[InlineData(4, "wait 2.5\ngoto 45 0 76\nwait 10\nprefs\n", "[scene] LoadIntro", "HasSaved = 0")]
	[InlineData(2, "wait 3.2\ngoto -6 1.5 -6\nwait 8\nprefs\n", "[scene] LoadSubway", "PlayerRotY = 90")]
	public void IronmanDeathDeletesTheSaveAndAFallSavesAndReloads(int difficulty, string script, string scene, string pref) {
		string output = Play.Run("Subway", script, Prefs(difficulty));
		Assert.Contains(scene, output);
		// The trailing newline makes the pref match a whole value, so "HasSaved = 0" cannot match
		// a longer number.
		Assert.Contains("[screen] " + pref + "\n", output);
	}

	[Fact]
	public void PropsDieTheirOwnWayWhenShot() {
		string[] props = { "Jug", "Soda", "Radio", "Field", "VentCover", "MProjector", "CRT", "Lamp", "PowerBox" };
		// Prop i is shot from x = 56 + 3i, so the Jug is shot from 56 and the PowerBox from 80.
		// Invariant formatting keeps the decimal point in the goto line.
		string output = Play.Run("Subway", "wait 2.5\nlook Gun2\npress E\nwait 0.5\n"
			+ string.Concat(props.Select((p, i) => FormattableString.Invariant($"goto {56 + 3 * i} 0 57.5\n") + Shoot(p + "Mark")))
			+ "goto 5 0 85.5\nwait 1.5\n" + Shoot("DroidMark") + "wait 0.5\n", Prefs(2));
		foreach (var s in new[] { "glassbreak on GlassShards(Clone)", "sodaspray on SodaSpray(Clone)", "ventcoverpop on VentCover",
			"explosion on PowerBlast(Clone)", "explosion on DroidBlast(Clone)" })
			Assert.Contains("[sound] " + s, output);
		// A hit on the player follows the power box blast.
		Assert.Contains("on _Player", Play.After(output, "PowerBlast"));
		Assert.Null(Runner.Named("JugMark"));
		Assert.Equal("Trash", Runner.Named("SodaMark").transform.parent.name);
		Assert.False(Runner.Named("RadioMark").transform.parent.GetComponent<AudioSource>().isPlaying);
		Assert.Null(Runner.Named("FieldMark"));
		// The Shutdown object is left with 99 lives.
		Assert.Equal(99, Runner.Named("Shutdown").GetComponent<Life>().lives);
		Assert.Null(Runner.Named("ProjectScreen").GetComponent<Renderer>().material.mainTexture);
		Assert.Null(Runner.Named("CRTImage"));
		Assert.Null(Runner.Named("LampLight").GetComponent<Light>());
		Assert.Null(Runner.Named("DroidBase"));
	}

	// played minutes past 20, 40 and 60 (the last two only after black mode): a white flash, then rain and the
	// terminal cameras' glitch, then the purple grade and the singing sphere; a fart (eating when full) wakes the droid
	[Theory]
	[InlineData(1500, 0)]
	[InlineData(3000, 1)]
	[InlineData(4000, 2)]
	public void HallucinationsRiseWithPlayTimeAndAFartAlertsTheDroid(float played, int level) {
		// Dumps the screen at 1 s, walks away and then to the droid at (5, 0, 87.3), and eats the
		// tin there.
		string output = Play.Run("Subway", "wait 1\nscreen\ngoto -80 0 62\nwait 1\ngoto 5 0 87.3\nwait 1.5\nlook TinMark\npress E\nwait 0.5\n", Prefs(2, played));
		var h = Runner.Named("Hallucinate").GetComponent<HallucinateEffects>();
		// 1500 s is 25 minutes, level 0. 3000 s is 50 minutes, level 1. 4000 s is about 67
		// minutes, level 2.
		Assert.Equal(level, h.curLevel);
		// The white flash shows in the first camera dump at every level tried.
		Assert.Contains("white RGBA", Play.After(output, "[screen] camera"));
		Assert.Equal(level == 1, h.rain.activeSelf);
		Assert.Equal(level >= 1, h.cameras2.All(c => c.GetComponent<GlitchEffect>().enabled));
		Assert.Equal(level == 2, new[] { "Main Camera", "WeaponCamera" }.Any(c => Runner.Named(c).GetComponent<AmplifyColorEffect>().LutBlendTexture == h.purpleGrade));
		Assert.Equal(level == 2, output.Contains("[sound] sing on SingSphere"));
		// The droid barks after the fart achievement, not before it.
		Assert.Contains("[sound] bark", Play.After(output, "[achievement] cheev_fart"));
	}
}
