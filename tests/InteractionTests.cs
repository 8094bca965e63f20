/*
 * Checks the ship's interactive objects in Subway: use prompts, food and drink, appliances, doors
 * and furniture, the keypad, pages, the pamphlet, audiologs, the sensory room and the laptops.
 * Each test chains Use calls, which aim at a named object and press E, with moves and waits
 * between them. It then reads sounds and achievements from the output, GUI text from the camera
 * dumps that Screens splits out, and object dumps through Shown. Final object state and
 * PlayerPrefs are read after the run.
 */
using System.Linq;
using System.Reflection;
using StandIn;
using UnityEngine;
using Xunit;

public class InteractionTests {
	const string Start = "wait 2.5\n";
	static string Use(string name) => "look " + name + "\npress E\n";

	// The lines that the n-th `show <name>` printed.
	static string Shown(string output, string name, int n = 0) {
		// n picks the n-th show dump of that name.
		string from = Play.After(output, "[screen] " + name + " active=", n);
		// Keeps the header line (i == 0) and then each line indented by three spaces, stopping at
		// the first other line. The result is one object's dump.
		return string.Join("\n", from.Split('\n').TakeWhile((l, i) => i == 0 || l.StartsWith("[screen]   ")));
	}
	/// <summary>
	/// Skip(1) drops the text before the first camera dump.
	/// </summary>
	static string[] Screens(string output) => output.Split("[screen] camera").Skip(1).ToArray();
	static int Count(string output, string line) => output.Split(line).Length - 1;

	[Fact]
	public void PromptShowsTheKeyAndTheTooltipWhichSwapsAfterUseAndHidesWhenLookingAway() {
		// Three frames after looking give the prompt time to appear. The 1 s wait after E lets the
		// door swing before the second dump.
		string output = Play.Run("Subway", Start + "goto -14 0 0\nlook Locker\nframes 3\nscreen\npress E\nwait 1\nscreen\nlook Beaker\nframes 3\nscreen\n");
		string[] s = Screens(output);
		Assert.Contains("GUIText InteractText: E", s[0]);
		Assert.Contains("GUIText Tooltip: Open door", s[0]);
		Assert.Contains("GUIText Tooltip: Close door", s[1]);
		// Looking at the beaker hides both the key prompt and the tooltip.
		Assert.DoesNotContain("GUIText InteractText", s[2]);
		Assert.DoesNotContain("GUIText Tooltip", s[2]);
		// The door ends at a yaw of about 260 degrees, with 5 degrees of leeway either way.
		Assert.InRange(Runner.Named("Locker").transform.eulerAngles.y, 255f, 265f);
	}

	[Fact]
	public void FoodFeedsDrinkSodasAndSmokeActAndWineWearsOff() {
		// Six drinks of wine, 1.2 s apart.
		string wine = string.Concat(Enumerable.Repeat(Use("Wine") + "wait 1.2\n", 6));
		string output = Play.Run("Subway", Start + "goto -14 0 10\n" + Use("Food") + "wait 1.2\n" + Use("CanFood") + "wait 0.5\n"
			+ "goto -22 0 10\n" + Use("FullCig") + "wait 1\nshow HitMark(Clone)\n"
			+ "goto -26 0 10\n" + Use("Vending") + "wait 0.3\npress E\nwait 0.3\npress E\nwait 0.3\n"
			+ "goto -18 0 10\n" + wine + "show Main Camera\nwait 25\nshow Main Camera\n");
		Assert.Contains("[sound] eat on Food", output);
		// The can is eaten right after the food, and the fart achievement comes after its sound.
		Assert.Contains("[achievement] cheev_fart", Play.After(output, "[sound] caneat on Can"));
		Assert.Contains("[sound] smoke on LitCig(Clone)", output);
		Assert.Contains("[screen] HitMark(Clone) active=True", output);
		// Three uses of the machine leave two sodas within 1 m of x = -26, and the label reads
		// Sold out.
		Assert.Equal(2, World.Objects.Count(g => g.name == "Soda" && Mathf.Abs(g.transform.position.x + 26) < 1));
		Assert.Equal("Sold out", Runner.Named("VendingLabel").GetComponent<TextMesh>().text);
		Assert.Equal(6, Count(output, "[sound] gulp on Wine"));
		Assert.Contains("[achievement] cheev_drunk", output);
		// Motion blur is on in the dump right after the wine and gone in the one 25 s later.
		Assert.Contains("MotionBlur", Shown(output, "Main Camera", 0));
		Assert.DoesNotContain("MotionBlur", Shown(output, "Main Camera", 1));
	}

	[Fact]
	public void ToasterBrownsAndBurnsTheToastAndTheStoveBoilsThePotDry() {
		// Toaster, then the stove knob and 11 s. The toaster is then used twice, 11.5 s apart, and
		// the burnt toast eaten, followed by 58 s for the pot.
		string output = Play.Run("Subway", Start + "goto -30 0 10\n" + Use("Toaster") + "goto -34 0 10\n" + Use("Knob2") + "wait 11\n"
			+ "goto -30 0 10\n" + Use("Toaster") + "wait 11.5\n" + Use("Toaster") + "wait 11.5\n" + Use("Burnt") + "wait 58\n");
		// Three pops, one for each toaster use.
		Assert.Equal(3, Count(output, "[sound] toasterpop on Toaster"));
		var toast = Runner.Named("Burnt");
		Assert.Equal(new Color(0.15f, 0.1f, 0.05f), toast.GetComponent<Renderer>().materials[1].color);
		Assert.Contains("[sound] munch on Burnt", output);
		Assert.Equal(Color.red, Runner.Named("FanModel").GetComponent<Renderer>().material.color);
		Assert.Contains("[sound] boiling on PotWater", output);
		Assert.False(Runner.Named("PotWater").activeSelf);
		// a save (SaveGame raises OnSaved) keeps the empty pot through the stove's SaveHelper
		((System.Delegate)typeof(SaveGame).GetField("OnSaved", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(SaveGame.saveG)).DynamicInvoke();
		Assert.Equal(1, PlayerPrefs.GetInt("PotWater1"));
	}

	[Fact]
	public void DoorsAndFurnitureMoveTheKeypadTakesItsCodeAndPropsAnswer() {
		// Enters the code one digit at a time, 0.3 s apart.
		string keys(string code) => string.Concat(code.Select(d => Use("Digit" + d) + "wait 0.3\n"));
		string output = Play.Run("Subway", Start + "goto -22 0 0\n" + Use("Great") + "goto -18 0 0\n" + Use("Dresser") + "goto -26 0 0\n" + Use("Shower")
			+ "goto -30 0 0\n" + Use("Chair") + "goto -34 0 0\n" + keys("9999") + "wait 0.6\nshow KeypadDisplay\n" + keys("1234") + "wait 2\n"
			+ "goto -38 0 0\n" + Use("Lamp") + "goto -42 0 0\n" + Use("Radio") + "frames 2\npress E\nframes 2\ngoto -46 0 0\n" + Use("TapePlayer")
			+ "goto -50 0 0\n" + Use("Toilet") + "goto -54 0 0\n" + Use("Guitar") + "goto -58 0 0\n" + Use("HandDryer")
			+ "goto -62 0 0\n" + Use("CRT") + "goto -66 0 0\n" + Use("picture") + "wait 1\n");
		Assert.Equal(-23.5f, Runner.Named("Great").transform.position.x, 1);
		Assert.Equal(1, PlayerPrefs.GetInt("Drawer1"));
		Assert.InRange(Runner.Named("Shower").transform.eulerAngles.z, 85f, 95f);
		Assert.True(Runner.Named("Chair").transform.position.z > 1.7f);
		// Contains on the split lines needs a whole line, so the display text is empty after the
		// 9999 error.
		Assert.Contains("[screen]   text: ", Shown(output, "KeypadDisplay").Split('\n'));
		Assert.Contains("[sound] keypaderror", output);
		Assert.Contains("[sound] keypadcorrect", output);
		Assert.True(Runner.Named("KeypadDoorPanel").transform.position.y > 3f);
		Assert.False(Runner.Named("LampBulb").GetComponent<Light>().enabled);
		Assert.All(new[] { "radiosong on Radio", "on TapePlayer", "flush on Toilet", "on Guitar", "dryer on Dryer", "showerwater on ShowerWater" },
			s => Assert.Contains(s, output));
		// The second E press turns the radio off again.
		Assert.False(Runner.Named("Radio").GetComponent<AudioSource>().isPlaying);
		Assert.False(Runner.Named("CRTPicture").activeSelf);
		// One use of the picture changes its texture to photo2.
		Assert.Equal("photo2", Runner.Named("picture").GetComponent<Renderer>().materials[0].mainTexture.name);
	}

	[Fact]
	public void APageShowsAndIsKeptAndThePamphletTurnsToItsEnd() {
		// Reads a sheet and closes it with E, reads another and leaves with Escape. It then pages
		// through the pamphlet with E until it closes.
		string output = Play.Run("Subway", Start + "goto -14 0 20\n" + Use("Sheet") + "frames 2\nscreen\nwait 1.2\nshow Page0\npress E\nwait 0.3\nscreen\n"
			+ "goto -16 0 20\n" + Use("Sheet") + "frames 2\npress Escape\nwait 0.3\n"
			+ "goto -14 0 30\n" + Use("Pamphlet") + "frames 2\nscreen\npress E\nframes 2\nscreen\npress E\nframes 2\npress E\nwait 0.5\nscreen\n");
		string[] s = Screens(output);
		Assert.Contains("GUITexture Page0: page0", s[0]);
		Assert.DoesNotContain("Page0", s[1]);
		Assert.Contains("scale=(1, 1, 1)", Shown(output, "Page0"));
		// Three paper-out sounds: the E close, the Escape close and the pamphlet's end.
		Assert.Equal(3, Count(output, "[sound] paperout on PaperOut"));
		var pages = Runner.Named("_Game").GetComponent<StoredPages>().pages;
		// Only the first two pages are stored; the third is not.
		Assert.True(pages[0] && pages[1] && !pages[2]);
		Assert.Contains("GUITexture PampPage0", s[2]);
		Assert.Contains("GUITexture PampPage1", s[3]);
		Assert.DoesNotContain("PampPage", s[4]);
		Assert.Contains("[achievement] cheev_read", output);
	}

	[Fact]
	public void AnAudiologPlaysWithFrenchSubtitlesAtTheirTimesAndASecondUseStopsIt() {
		// SubLanguage 5 with Autoplay gives the French subtitles. Tab opens the inventory, where
		// clicking the log's slot is the second use.
		string output = Play.Run("Subway", Start + "goto -18 0 30\n" + Use("audiolog") + "wait 1.2\nscreen\nwait 2\nscreen\n"
			+ "press Tab\nframes 2\nclick 4Audiolog0\nwait 0.5\nscreen\n", Play.Prefs(("SubLanguage", 5), ("Autoplay", 1)));
		string[] s = Screens(output);
		Assert.Contains("[sound] voice1 on Tape", output);
		Assert.Contains("GUIText Subtitles: Log 1 : jour un.", s[0]);
		// "\\n" is a literal backslash and n, the form in which the dump prints a line break
		// inside the text.
		Assert.Contains("GUIText Subtitles: Le moteur\\nronronne.", s[1]);
		Assert.Contains("[sound] tapestop on audiolog", output);
		// After the stop, the subtitle text is empty: the line ends right after the colon.
		Assert.Contains("GUIText Subtitles: \n", s[2]);
		Assert.False(Runner.Named("Tape").GetComponent<AudioSource>().isPlaying);
		Assert.True(Runner.Named("_Game").GetComponent<StoredLogs>().logz[0]);
	}

	[Fact]
	public void WithSubtitlesOffFromTheStartAnAudiologPlaysWithoutThem() {
		// SubLanguage 6 is set from the start, the value for subtitles off.
		string output = Play.Run("Subway", Start + "goto -18 0 30\n" + Use("audiolog") + "wait 1.2\nscreen\n", Play.Prefs(("SubLanguage", 6)));
		Assert.Contains("[sound] voice1 on Tape", output);
		Assert.DoesNotContain("GUIText Subtitles", Screens(output)[0]);
	}

	[Fact]
	public void SensoryThemesBasketballCheatLaptopAndDataCube() {
		// Uses themes 1, 2 and 4, then carries the ball from z -20 to z -10 and throws it. On the
		// cheat laptop it types H and I, dumps the screen, presses Return and dumps again, then
		// views and leaves the data cube.
		string output = Play.Run("Subway", Start + "goto -14 0 -20\n" + Use("Theme1") + "wait 1\n" + Use("Theme2") + "wait 1\n" + Use("Theme4") + "wait 1\n"
			+ "goto -22 0 -20\n" + Use("Basketball") + "frames 2\ngoto -22 0 -10\nwait 0.5\npress Mouse0\nwait 1\n"
			+ "goto -26 0 -20\n" + Use("Laptop") + "wait 1\n" + Use("CheatLaptop") + "frames 2\npress H\npress I\nframes 2\nscreen\npress Return\nframes 2\nscreen\npress Escape\nwait 0.5\n"
			+ "goto -30 0 -20\n" + Use("DataCube") + "frames 2\nscreen\nlook Beaker\nframes 2\nscreen\n");
		string[] s = Screens(output);
		Assert.Contains("[sound] rainsounds on SensoryRoom", output);
		Assert.Contains("[sound] forestsounds on SensoryRoom", output);
		// The room state follows the last theme used, 4.
		Assert.Equal(4, Runner.Named("SensoryRoom").GetComponent<SensoryRoom>().roomState);
		Assert.True(Runner.Named("Basketball").transform.position.z > -9f);
		Assert.Contains("TextMesh CheatOutput: hi", s[0]);
		Assert.Contains("TextMesh CheatOutput: Unknown code", s[1]);
		Assert.Contains("GUITexture DataCubeView", s[2]);
		Assert.DoesNotContain("DataCubeView", s[3]);
	}
}
