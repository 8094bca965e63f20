/*
 * Runs the arcade mini-game scenes through Play.Run with a script of input commands (wait, press,
 * hold, click, screen, prefs) and optional saved preferences, then checks the returned text for
 * screen texts, sounds, scene loads and achievements. Some tests also read live objects after a
 * run, through Runner.Named, Object.FindObjectsOfType and StandIn.World.Objects.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ArcadeTests {
	static string Prefs(string key, int value) => Play.Prefs((key, value));
	/// <summary>
	/// Concatenates n copies, so Times(3, "press Space\n") gives three press commands in a row for
	/// a script.
	/// </summary>
	static string Times(int n, string s) => string.Concat(Enumerable.Repeat(s, n));
	/// <summary>
	/// Regex.Escape makes the brackets and parentheses in the searched text match literally, so
	/// this counts plain occurrences.
	/// </summary>
	static int Count(string output, string s) => Regex.Matches(output, Regex.Escape(s)).Count;

	[Theory]
	[InlineData("Arcade", 0, 2)]
	[InlineData("ArcadeDay", 3, 15)]
	public void CabinetGameStartsAtTheSavedDifficultyAndEscapeEndsIt(string scene, int difficulty, int zombies) {
		string output = Play.Run(scene, "wait 1\nscreen\npress Escape\nwait 1\nscreen\nclick Play Again\nframes 1\n", Prefs("TheDifficulty", difficulty));
		Assert.Contains("[screen] TextMesh ArcadeStatus: Wave: 1 Zombies Remaining: " + zombies, output);
		string end = Play.After(output, "[screen] camera", 1);
		Assert.Contains("[screen] TextMesh YourScore: You have failed in your quest!", end);
		Assert.Contains("[sound] dead_scream", output);
		// Two loads mean the first start plus the reload from Play Again; the trailing newline
		// keeps "[scene] Arcade" from also counting "[scene] ArcadeDay".
		Assert.Equal(2, Count(output, "[scene] " + scene + "\n"));

		// the AZERTY layout, chosen at the title (Qwerty = 0): Z walks the man forward
		Play.Run("Intro", "load " + scene + "\nwait 1\nhold Z\nwait 0.5\n", Prefs("Qwerty", 0));
		// Half a second of Z must carry the man more than one unit along z, which happens only if
		// Z is read as forward under the saved layout.
		Assert.True(Runner.Named("TheMan").transform.position.z > 1);
	}

	// The ship's cabinet: the zombies come from the man's south-west (225 degrees: 75 frames of D); he shoots the five
	// waves, then the king close by, and walks on to its crown; the first win asks for initials (S S S: X; D: the second
	// letter; W: Y) and adds the time, 40 s, to the table.
	[Fact]
	public void ShipCabinetWinAddsTheInitialsAndTheTimeToTheTable() {
		string shots = "press Mouse0\nwait 0.3\n";
		string output = Play.Run("Subway", "wait 2.5\ngoto 4 0 6\nlook ArcadeCabinet\npress E\nwait 0.5\nhold D\nframes 75\nrelease D\nwait 13.3\n"
			+ Times(45, shots) + "wait 4\n" + Times(5, shots) + "hold W\nwait 3\nrelease W\nwait 5\n"
			+ "press S\npress S\npress S\npress D\npress W\npress Return\nwait 0.1\nscreen\n", Prefs("TheDifficulty", 0));
		// Fifty death sounds, the same number as the scripted shots (45 plus 5).
		Assert.Equal(50, Count(output, "[sound] zombie_death"));
		Assert.Contains("[achievement] cheev_king", output);
		Assert.Contains("[screen] TextMesh YourScore: The King was Defeated!", output);
		// The new time is appended after the two entries already in the table; the doubled
		// backslash matches a literal backslash-n in the printed text.
		Assert.Contains("[screen] TextMesh YourName: BEST TIMES\\nJD ---- 4:10\\nAK ---- 5:42\\nXY ---- 0:40", output);
	}

	[Fact]
	public void AtTheShipCabinetTheMoveKeysMoveTheManNotThePlayer() {
		string output = Play.Run("Subway", "wait 2.5\ngoto 4 0 6\nlook ArcadeCabinet\npress E\nwait 3\nshow TheMan\nhold W\nwait 2\nrelease W\nshow TheMan\n");
		var man = Play.Positions(output, "TheMan");
		// The two show lines, taken before and after two seconds of W, must be more than one unit
		// apart.
		Assert.True((man[1] - man[0]).magnitude > 1);
		Assert.DoesNotContain("[sound] step", Play.After(output, "[screen] TheMan"));
	}

	[Fact]
	public void FlappyBotStartsOnAKeyScoresThroughAGapAndKeepsTheBestWhenItFalls() {
		// Eight timed flaps: two 0.6 s apart, four 0.4 s apart, then two more 0.6 s apart, 4 s of
		// flapping in all.
		string flaps = Times(2, "press Space\nwait 0.6\n") + Times(4, "press Space\nwait 0.4\n") + Times(2, "press Space\nwait 0.6\n");
		string output = Play.Run("FlappyBot", "wait 1\nscreen\npress Space\n" + flaps + "wait 2\nscreen\nprefs\npress Space\nframes 1\n", Prefs("TheDifficulty", 0));
		Assert.Contains("[screen] GUIText TapText", output);
		Assert.Equal(8, Count(output, "[sound] flap on FlappyBot"));
		Assert.Contains("[sound] point on Point", output);
		Assert.Contains("[screen] GUIText DeadText: Game Over\\n<size=32>New High Score: 1</size>", output);
		Assert.Contains("[screen] FlappyBotScore = 1", output);
		// The Space pressed after game over must reload the scene, giving a second load line.
		Assert.Equal(2, Count(output, "[scene] FlappyBot"));
	}

	[Fact]
	public void ShooterShipFliesFiresCountsItsKillsUntilAShotHitsIt() {
		string sweeps = Times(3, "hold W\nwait 1\nrelease W\nhold S\nwait 2\nrelease S\nhold W\nwait 1\nrelease W\n");
		string play = "wait 2\nhold D\nwait 0.5\nrelease D\nshow PlayerShip\nhold Mouse0\n" + sweeps;
		Play.Run("Shooter", play);
		// an enemy that comes round again or is shot keeps its one tracker
		Assert.Equal(Object.FindObjectsOfType<XanEnemy>().Length, StandIn.World.Objects.Count(g => g.name == "tracker"));
		string output = Play.Run("Shooter", play + "screen\nprefs\nrelease Mouse0\npress Space\nframes 1\n");
		Assert.Contains("PlayerShip active=True (self True) position=(-40, 0, 100)", output);
		// The backreference makes the match succeed only when the Best line shows the same number
		// as the Score line.
		string score = Regex.Match(output, @"GUIText Score: Score: (\d+)\n\[screen\] GUIText Best: Best: \1\n").Groups[1].Value;
		Assert.True(int.Parse(score) > 0);
		Assert.Contains("[screen] GUIText DeadText: Game Over\\n<size=30> New High Score: " + score + "</size>", output);
		Assert.Contains("[screen] XanEnemiesKilled = " + score, output);
		Assert.Equal(2, Count(output, "[scene] Shooter"));
	}

	[Fact]
	public void SelectionShowsTheMiniGamesByTheCodesKeyAndLoadsThem() {
		string without = Play.Run("ArcadeSelection", "wait 1\nscreen\n");
		Assert.Contains("[screen] GUIText Zombies: Zombies", without);
		Assert.DoesNotContain("FlappyBot", without);
		// A KonamiCode value of 2 must add the FlappyBot entry, which is absent in the run above.
		string with = Play.Run("ArcadeSelection", "wait 1\nscreen\nclick Shooter\nframes 1\n", Prefs("KonamiCode", 2));
		Assert.Contains("[screen] GUIText FlappyBot: FlappyBot", with);
		Assert.Contains("[scene] Shooter", with);
	}
}
