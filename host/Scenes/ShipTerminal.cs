// The ship's terminals (x 10..40, z 10..40): the office terminal at z = 20 (e-mails, save, cameras, the
// Disable buttons of the turrets and security cameras, Contact and List) and the cockpit at z = 30 (the nav keypad at
// x = 20 + 0.25 * digit, ClearNav, DefaultNav, Go; the autopilot and orbit-lock toggles at x = 25..25.3).
// ComputerConsole (on _Game) casts from the camera onto layer 16 and acts on the button by its name;
// every button sits at eye height (y = 1.6), so a player 1 m in front of a row reaches each one.
using UnityEngine;

public static partial class Scenes {
	// A terminal button on layer 16: a collider, a renderer and its click sound.
	static GameObject TermButton(string name, Transform parent, float x, bool on = true) {
		var b = B.Obj(name, parent, new Vector3(x, 0, -0.02f), layer: 16);
		b.Box(new Vector3(0.2f, 0.12f, 0.02f)).enabled = on;
		b.Add<MeshRenderer>(r => r.enabled = on);
		b.Add<AudioSource>(a => { a.clip = B.Clip("click", 0.2f); a.playOnAwake = false; });
		return b;
	}

	static TextMesh TermLabel(string name, Transform parent, Vector3 pos, string text) =>
		B.Obj(name, parent, pos).Add<TextMesh>(t => t.text = text);

	static partial void ShipTerminal(Ship s) {
		var console = s.game.Add<ComputerConsole>();
		var cursor = B.Obj("Cursor");
		cursor.Add<MeshRenderer>(r => r.enabled = false);
		console.cursor = cursor.transform;
		console.dummyCursor = B.Obj("DummyCursor").transform;
		console.handCursor = B.Tex("handcursor"); console.arrowCursor = B.Tex("arrowcursor");
		console.crossHair = s.fps.crosshair.GetComponent<GUITexture>();
		console.player = s.fps; console.playerCam = s.cam.GetComponent<vp_FPSCamera>();
		console.newTextre = B.Tex("disabled");
		s.game.Add<CamMessager>();

		// the office terminal: a screen of buttons in a row at eye height
		var office = B.Obj("Terminal", pos: new Vector3(16, 1.6f, 20)).transform;
		B.Obj("Screen", office, new Vector3(0.4f, 0, 0.01f), layer: 16).Box(new Vector3(6, 1.2f, 0.02f));
		TermButton("SaveGam", office, 0).Add<ConsoleButton>();

		// e-mails: each button shows its image (eText) and hides the inbox (its door) and the other buttons;
		// the mail view (their parent) opens Exit, which brings them back
		var unread = TermLabel("Unread", office, new Vector3(-1.5f, 0.45f, -0.02f), "(2) Unread Messages").gameObject;
		var count = unread.Add<UnreadCount>();
		count.displayCount = unread.GetComponent<TextMesh>();
		unread.Add<SaveHelper>(h => { h.typeID = "Email"; h.numID = "0"; });
		var inbox = TermLabel("Inbox", office, new Vector3(-1.5f, 0.3f, -0.02f), "Inbox: Welcome aboard / Crew roster").gameObject;
		var view = B.Obj("EmailView", office, new Vector3(-1.5f, 0, -0.01f));
		view.Add<MeshRenderer>(r => r.enabled = false);
		view.Add<AudioSource>(a => { a.clip = B.Clip("close", 0.2f); a.playOnAwake = false; });
		var mails = new GameObject[2];
		var images = new GameObject[2];
		for (int i = 0; i < 2; i++) {
			var tex = B.Tex("email" + (i + 1));
			var image = B.Obj("EmailImage" + (i + 1), view.transform, new Vector3(0, -0.35f, -0.01f)).Add<MeshRenderer>(r => {
				r.sharedMaterials = new[] { B.Mat("email") }; r.sharedMaterial.mainTexture = tex; r.enabled = false; });
			images[i] = image.gameObject;
			mails[i] = TermButton("ConsoleButton", view.transform, -0.3f + 0.3f * i);
			mails[i].Add<ButtonDoor>(d => d.door = inbox);
			mails[i].Add<ConsoleButton>(c => { c.tex = tex; c.unread = count; c.thisEmail = 1; c.eText = image; });
			mails[i].Add<SaveHelper>(h => { h.typeID = "EmailButton"; h.numID = (i + 1).ToString(); });
		}
		for (int i = 0; i < 2; i++) {
			mails[i].GetComponent<ConsoleButton>().otherButtons = new[] { mails[1 - i] };
			mails[i].GetComponent<ConsoleButton>().otherTexts = new[] { images[1 - i] };
		}
		var exit = TermButton("Exit", view.transform, 0.3f);
		exit.Add<ButtonDoor>(d => d.door = inbox);
		exit.Add<ConsoleButton>(c => { c.tex = B.Tex("inbox"); c.otherButtons = mails; c.otherTexts = images; c.eText = images[0].GetComponent<Renderer>(); });
		exit.SetActive(false);
		view.Add<ButtonDoor>(d => d.door = exit);

		// the terminal cameras: Show opens the choices, a choice shows its camera, CloseButton2 goes back to
		// the choices, CloseButton closes them
		for (int i = 0; i < 2; i++)
			B.Obj("TerminalCam" + (i + 1), pos: new Vector3(i == 0 ? 37 : 12, 2.5f, 37), tag: "TerminalCameras").Add<Camera>(c => c.enabled = false);
		var show = TermButton("ShowerCameraChoices", office, 0.6f);
		var choiceRoot = B.Obj("CameraChoices", office, new Vector3(0.9f, 0, 0));
		choiceRoot.Add<AudioSource>(a => { a.clip = B.Clip("click", 0.2f); a.playOnAwake = false; });
		var choosers = new[] { TermButton("CamChooser", choiceRoot.transform, 0, false), TermButton("CamChooser", choiceRoot.transform, 0.3f, false) };
		var close = TermButton("CloseButton", choiceRoot.transform, 0.6f, false);
		var close2 = TermButton("CloseButton2", office, 1.8f, false);
		var choices = new[] { choosers[0], choosers[1], close };
		show.Add<ConsoleButton>(c => { c.otherTexts = choices; c.otherButtons = new[] { show }; });
		for (int i = 0; i < 2; i++) {
			int n = i;
			choosers[i].Add<ConsoleButton>(c => { c.cameraIndex = n; c.otherTexts = choices; c.otherButtons = new[] { close2 }; });
		}
		close.Add<ConsoleButton>(c => { c.otherTexts = choices; c.otherButtons = new[] { show }; });
		close2.Add<ConsoleButton>(c => { c.otherTexts = choices; c.otherButtons = new[] { close2 }; });

		// Contact calls the company (its text gains dots, then newText), List shows the crew list; each hides the other's text
		Renderer ScreenText(string name, float x, string text) {
			var label = TermLabel(name, office, new Vector3(x, 0.2f, -0.02f), text);
			return label.gameObject.Add<MeshRenderer>(r => r.enabled = false);
		}
		Renderer contactText = ScreenText("ContactText", 3.0f, "Contacting"), listText = ScreenText("ListText", 3.3f, "Crew list");
		TermButton("Contact", office, 3.0f).Add<ConsoleButton>(c => { c.eText = contactText; c.newText = "No answer"; c.otherTexts = new[] { listText.gameObject }; });
		TermButton("List", office, 3.3f).Add<ConsoleButton>(c => { c.eText = listText; c.otherTexts = new[] { contactText.gameObject }; });

		// Disable: the turrets (buttonType 1, button1) and the security cameras (2, button2); the enemies add
		// their sentries to turretsToDisable and camerasToDisable
		Transform Disable(string status, float x, int type, string text, string newText) {
			var b = TermButton("Disable", office, x);
			b.Add<ButtonDoor>(d => d.door = TermLabel(status, office, new Vector3(x, 0.2f, -0.02f), text).gameObject);
			b.Add<ConsoleButton>(c => { c.buttonType = type; c.newText = newText; });
			return b.transform;
		}
		console.button1 = Disable("TurretStatus", 2.4f, 1, "Turrets: Online", "Turrets: Offline");
		console.button2 = Disable("CameraStatus", 2.7f, 2, "Cameras: Online", "Cameras: Offline");

		// the cockpit: the nav keypad types the coordinates into ShipStatus; Go checks them
		var status = s.game.GetComponent<ShipStatus>();
		var nav = B.Obj("NavConsole", pos: new Vector3(20, 1.6f, 30)).transform;
		for (int d = 0; d < 10; d++) TermButton("NavButton", nav, 0.25f * d).Add<TextMesh>(t => t.text = d.ToString()).gameObject.Add<ConsoleButton>();
		TermButton("ClearNav", nav, 2.5f).Add<ConsoleButton>();
		TermButton("DefaultNav", nav, 2.75f).Add<ConsoleButton>();
		TermButton("GoButton", nav, 3f).Add<TextMesh>(t => t.text = "GO");
		var pilot = B.Obj("PilotPanel", pos: new Vector3(25, 1.6f, 30)).transform;
		status.autopilotText = TermButton("AutoToggle", pilot, 0).Add<TextMesh>(t => t.text = "Turn Autopilot On");
		status.orbitLockText = TermButton("LockToggle", pilot, 0.3f).Add<TextMesh>(t => t.text = "Turn Orbital Clamps Off");
		status.orbitLock = true;
		status.planets = new[] { "2736.4410.0921.5582", "0588.7135.4276.0129", "0000.0000.0000.0000" };
		status.destCoords = status.planets[2];
		status.destName = "No Coordinates";
		status.destText = TermLabel("NavCoords", nav, new Vector3(1.5f, 0.4f, -0.02f), status.destCoords);
		status.destNameText = TermLabel("NavDestination", nav, new Vector3(1.5f, 0.6f, -0.02f), "Destination: \nNo Coordinates");
		status.destNameText2 = TermLabel("OfficeDestination", office, new Vector3(0, 0.45f, -0.02f), "Destination: \nNo Coordinates");
		status.autopilot2 = TermLabel("AutopilotStatus", pilot, new Vector3(0, 0.4f, -0.02f), "Autoplot Disabled");
		status.orbitlock2 = TermLabel("OrbitLockStatus", pilot, new Vector3(0, 0.55f, -0.02f), "Orbit Lock Engaged");
		status.autopilot3 = status.orbitLock3 = TermLabel("ShipReport", office, new Vector3(1.5f, 0.45f, -0.02f),
			"Autopilot <color=red>OFF</color>\nOrbital Clamps <color=red>ON</color>");
		status.save = s.save;
		console.ship = status;
		s.action.ship = status;
		console.chair = B.Obj("PilotChair", pos: new Vector3(21.5f, 1.2f, 28.5f)).transform;

		// Go announces the course over the PA, the save needs the survey pod and the message texts: made here
		// only where the ship's systems have not made them
		if (Object.FindObjectOfType<LoudSpeaker>() == null) {
			var speakers = B.Obj("PA", pos: new Vector3(20, 3, 25));
			var clips = new AudioClip[16];
			for (int i = 0; i < clips.Length; i++) clips[i] = B.Clip("announcement" + i, 3);
			B.Obj("Speaker", speakers.transform).Add<AudioSource>().gameObject.Add<LoudSpeaker>(l => l.messagesEng = clips);
		}
		if (s.save.surveyPod == null) s.save.surveyPod = B.Obj("SurveyPod", pos: new Vector3(39, 0.5f, 25)).Add<Life>().gameObject;
		if (s.save.numText.Length == 0) {
			s.save.numText = new TextMesh[3];
			for (int i = 0; i < 3; i++) s.save.numText[i] = TermLabel("NumText" + i, office, new Vector3(-2.4f, 0.45f - 0.1f * i, -0.02f), "");
		}
	}
}
