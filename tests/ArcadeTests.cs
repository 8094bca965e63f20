using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ArcadeTests {
	static string Prefs(string key, int value) {
		string prefs = Play.NewPrefs();
		System.Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", prefs);
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt(key, value);
		return prefs;
	}
	static string Times(int n, string s) => string.Concat(Enumerable.Repeat(s, n));
	static int Count(string output, string s) => Regex.Matches(output, Regex.Escape(s)).Count;

	[Theory]
	[InlineData("Arcade", 0, 2)]
	[InlineData("ArcadeDay", 3, 15)]
	public void CabinetGameStartsAtTheSavedDifficultyAndEscapeEndsIt(string scene, int difficulty, int zombies) {
		Arcade.hasCrown = false;
		ArcadeInput.isTyping = false;
		string output = Play.Run(scene, "wait 1\nscreen\npress Escape\nwait 1\nscreen\nclick Play Again\nframes 1\n", Prefs("TheDifficulty", difficulty));
		Assert.Contains("[screen] TextMesh ArcadeStatus: Wave: 1 Zombies Remaining: " + zombies, output);
		string end = Play.After(output, "[screen] camera", 1);
		Assert.Contains("[screen] TextMesh YourScore: You have failed in your quest!", end);
		Assert.Contains("[sound] dead_scream", output);
		Assert.Equal(2, Count(output, "[scene] " + scene + "\n"));
	}

	[Fact]
	public void FlappyBotStartsOnAKeyScoresThroughAGapAndKeepsTheBestWhenItFalls() {
		string flaps = Times(2, "press Space\nwait 0.6\n") + Times(4, "press Space\nwait 0.4\n") + Times(2, "press Space\nwait 0.6\n");
		string output = Play.Run("FlappyBot", "wait 1\nscreen\npress Space\n" + flaps + "wait 2\nscreen\nprefs\npress Space\nframes 1\n", Prefs("TheDifficulty", 0));
		Assert.Contains("[screen] GUIText TapText", output);
		Assert.Equal(8, Count(output, "[sound] flap on FlappyBot"));
		Assert.Contains("[sound] point on Point", output);
		Assert.Contains("[screen] GUIText DeadText: Game Over\\n<size=32>New High Score: 1</size>", output);
		Assert.Contains("[screen] FlappyBotScore = 1", output);
		Assert.Equal(2, Count(output, "[scene] FlappyBot"));
	}

	[Fact]
	public void ShooterShipFliesFiresCountsItsKillsUntilAShotHitsIt() {
		string sweeps = Times(3, "hold W\nwait 1\nrelease W\nhold S\nwait 2\nrelease S\nhold W\nwait 1\nrelease W\n");
		string output = Play.Run("Shooter", "wait 2\nhold D\nwait 0.5\nrelease D\nshow PlayerShip\nhold Mouse0\n" + sweeps + "screen\nprefs\nrelease Mouse0\npress Space\nframes 1\n");
		Assert.Contains("PlayerShip active=True (self True) position=(-40, 0, 100)", output);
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
		string with = Play.Run("ArcadeSelection", "wait 1\nscreen\nclick Shooter\nframes 1\n", Prefs("KonamiCode", 2));
		Assert.Contains("[screen] GUIText FlappyBot: FlappyBot", with);
		Assert.Contains("[scene] Shooter", with);
	}
}
