/*
 * Presses the ship's terminal buttons by standing the player in front of each and pressing E. It
 * then checks what the screens print, what Save writes to prefs, and what a second run on the same
 * prefs restores. Click turns to a button before pressing it, Step presses from a new spot with
 * the view kept, and Type clears the navigation entry and keys in digits.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The ship's terminals (host/Scenes/ShipTerminal.cs): the office terminal's buttons in a row at z = 20, the
// cockpit keypad at z = 30 with digit d at x = 20 + 0.25 d. The player stands 1 m in front and presses E.
public class TerminalTests {
	/// <summary>
	/// FormattableString.Invariant keeps 14.5 from being written 14,5 under a culture that uses the
	/// comma as its decimal mark.
	/// </summary>
	static string Click(string button, float x, float z = 19) => FormattableString.Invariant($"goto {x} 0 {z}\nlook {button}\npress E\nwait 0.2\n");
	// the next button of a row: the view stays, the player steps to it
	static string Step(float x, float z = 19) => FormattableString.Invariant($"goto {x} 0 {z}\npress E\nframes 1\n");
	// ClearNav, then the digits
	static string Type(string digits) => "goto 20 0 29\nlook NavButton\n" + Step(22.5f, 29) + string.Concat(digits.Select(d => Step(20 + 0.25f * (d - '0'), 29)));
	const string Save = "goto 16 0 19\nlook SaveGam\npress E\nframes 1\nprefs\n";
	// what the n-th `show <name>` printed below its first line
	static string Shown(string output, string name, int n = 0) =>
		string.Join("\n", Play.After(output, "[screen] " + name + " active", n).Split('\n').Skip(1).TakeWhile(l => l.StartsWith("[screen]   ")));

	[Fact]
	public void ReadingAnEmailLowersTheUnreadCountAndIsSaved() {
		string prefs = Play.NewPrefs();
		string output = Play.Run("Subway", "wait 2.5\n" + Click("ConsoleButton", 14.5f) + "screen\nshow EmailImage1\n" + Click("Exit", 14.8f) + "screen\n" + Save, prefs);
		// reading starts at the first screen, taken with the mail open, and back starts at the
		// second, taken after Exit.
		string reading = Play.After(output, "[screen] camera"), back = Play.After(output, "[screen] camera", 1);
		Assert.Contains("TextMesh Unread: (1) Unread Messages", reading);
		Assert.DoesNotContain("TextMesh Inbox", reading.Split("EmailImage1")[0]);
		Assert.Contains("MeshRenderer", Shown(output, "EmailImage1"));
		Assert.Contains("TextMesh Inbox", back);
		Assert.Contains("[screen] EmailButton1count = 0", output);

		// The reload on the same prefs must still show one unread mail, and its two mail buttons
		// must hold thisEmail 0 and 1.
		output = Play.Run("Subway", "wait 1\nscreen\n", prefs);
		Assert.Contains("TextMesh Unread: (1) Unread Messages", output);
		var mails = Runner.Named("EmailView").GetComponentsInChildren<ConsoleButton>().Where(b => b.name == "ConsoleButton");
		Assert.Equal(new[] { 0, 1 }, mails.Select(b => b.thisEmail));
	}

	[Fact]
	public void TheSaveButtonSavesTheGame() {
		string output = Play.Run("Subway", "wait 2.5\n" + Save);
		Assert.Contains("[sound] click on SaveGam", output);
		// The trailing newline makes each key match in full, so PlayerX = 16.5 would not pass for
		// PlayerX = 16.
		foreach (string key in new[] { "HasSaved = 1", "PlayerX = 16", "DestCoords = 0000.0000.0000.0000", "Turrets = 0", "PressedGo = 0" })
			Assert.Contains("[screen] " + key + "\n", output);
	}

	[Fact]
	public void CamerasOpenShowAndCloseAndDisableStaysOff() {
		string prefs = Play.NewPrefs();
		// CamChooser is opened, a camera is picked at 17.5 and then closed, and CamChooser is
		// closed. Disable and the next button take the turrets offline before Save. Contact and
		// List then switch the side text, and List replaces ContactText.
		string output = Play.Run("Subway", "wait 2.5\n" + Click("ShowerCameraChoices", 17.2f) + "show CamChooser\n"
			+ "look CamChooser\n" + Step(17.5f) + "show TerminalCam2\n" + Click("CloseButton2", 17.8f) + "show TerminalCam2\n"
			+ Click("CloseButton", 17.5f) + "show CamChooser\n" + Click("Disable", 18.5f) + Step(18.8f) + "screen\n" + Save
			+ Click("Contact", 19) + "wait 4.5\nscreen\n" + Click("List", 19.3f) + "screen\n", prefs);
		Assert.Contains("BoxCollider", Shown(output, "CamChooser"));
		Assert.Contains("Camera", Shown(output, "TerminalCam2"));
		Assert.DoesNotContain("Camera", Shown(output, "TerminalCam2", 1));
		Assert.DoesNotContain("BoxCollider", Shown(output, "CamChooser", 1));
		Assert.Contains("TextMesh TurretStatus: Turrets: Offline", output);
		Assert.Contains("TextMesh CameraStatus: Cameras: Offline", output);
		Assert.Contains("[screen] Turrets = 1", output);
		string contact = Play.After(output, "[sound] click on Contact"), list = Play.After(output, "[sound] click on List");
		Assert.Contains("TextMesh ContactText: No answer", contact.Split("[sound] click on List")[0]);
		Assert.Contains("TextMesh ListText: Crew list", list);
		Assert.DoesNotContain("ContactText", list);

		output = Play.Run("Subway", "wait 1\nscreen\n", prefs);
		Assert.Contains("TextMesh TurretStatus: Turrets: Offline", output);
		var console = Runner.Named("_Game").GetComponent<ComputerConsole>();
		// Inactive children are searched too, so every turret and camera yields its ShooterAI.
		// After the reload, each one must be disabled with autoFire on layer 2.
		var sentries = console.turretsToDisable.Concat(console.camerasToDisable).Select(g => g.GetComponentInChildren<ShooterAI>(true)).ToArray();
		Assert.NotEmpty(console.turretsToDisable);
		Assert.NotEmpty(console.camerasToDisable);
		Assert.All(sentries, a => Assert.False(a.enabled));
		Assert.All(sentries, a => Assert.Equal(2, a.autoFire.myLayer));
	}

	[Fact]
	public void NavigationTypesCoordinatesAndGoAnnouncesTheCourse() {
		string prefs = Play.NewPrefs();
		string output = Play.Run("Subway", "wait 2.5\n" + Type("12") + "show NavCoords\n" + Step(22.75f, 29) + "show NavCoords\n"
			+ Type("2736441009215582") + Step(23, 29) + "show NavCoords\n"
			+ Click("AutoToggle", 25, 29) + Step(25.3f, 29) + "screen\n" + Save, prefs);
		// Substring(17) drops the 17-character "[screen]   text: " prefix. The 16 typed digits
		// come back in groups of four joined by dots.
		Assert.Equal(new[] { "12", "0000.0000.0000.0000", "2736.4410.0921.5582" }, new[] { 0, 1, 2 }.Select(i => Shown(output, "NavCoords", i).Split('\n')[0].Substring(17)));
		Assert.Contains("[sound] announcement5 on Speaker", output);
		Assert.Equal(1, ShipStatus.curTarget);
		Assert.Contains("TextMesh AutoToggle: Turn Autopilot Off", output);
		Assert.Contains("TextMesh OrbitLockStatus: Orbit Lock Disengaged", output);

		output = Play.Run("Subway", "wait 1\nscreen\n", prefs);
		Assert.Contains("TextMesh AutopilotStatus: Autoplot Enabled", output);
		Assert.Contains("TextMesh LockToggle: Turn Orbital Clamps On", output);
	}

	[Fact]
	public void GoWithTheStarsCoordinatesStartsTheStarEnding() {
		string output = Play.Run("Subway", "wait 2.5\n" + Type("0588713542760129") + Step(23, 29) + "wait 3\n");
		Assert.Contains("[achievement] cheev_iron", output);
		Assert.DoesNotContain("[sound] announcement", output);
		Assert.Contains("[scene] StarEnd", output);
	}

	// ShipStatus.CheckAddString names the saved course: the two planets, the ship's default course, others.
	[Theory]
	[InlineData("2736.4410.0921.5582", "Earth")]
	[InlineData("0588.7135.4276.0129", "Alpha Orionis")]
	[InlineData("0000.0000.0000.0000", "No Coordinates")]
	[InlineData("1234.5", "Unknown")]
	public void ASavedCourseIsNamed(string coords, string name) {
		// HasSaved = 1 makes the scene load DestCoords as a saved course, and one frame is enough
		// for destName to be read. The short value 1234.5 must fall back to Unknown.
		string prefs = Play.NewPrefs();
		Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", prefs);
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("HasSaved", 1);
		PlayerPrefs.SetString("DestCoords", coords);
		Play.Run("Subway", "frames 1\n", prefs);
		Assert.Equal(name, Runner.Named("_Game").GetComponent<ShipStatus>().destName);
	}
}
