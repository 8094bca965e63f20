// The ship's props that the player uses (InterAction's handlers, named after the objects): lockers,
// drawers, a grate, the shower, a chair, a keypad and its door, lamps and other answering props, food and
// drink, the kitchen, the 30 pages, the pamphlet, the 14 audiologs, the sensory room, the basketball, the
// cheat laptop and a data cube. All stand in x -90..-10, z -90..45, each group in front of a standing spot
// (props 1.5 m ahead of the spot, on +z):
//   row z=0:   x=-14 Locker, -18 Dresser (its drawer "Great"), -22 vent "Great" (made first, so `look Great`
//              finds it), -26 Shower, -30 Chair, -34 Keypad (keys labelled Digit0..9) and its door, -38 Lamp,
//              -42 Radio, -46 TapePlayer, -50 Toilet, -54 Guitar, -58 Dryer (HandDryer), -62 CRT, -66 picture
//   row z=10:  x=-14 Food and Can (CanFood), -18 six Wine, -22 FullCig, -26 VendingMachine, -30 ToasterBody,
//              -34 Stove (knobs labelled Knob0..7)
//   row z=20:  the 30 pages ("Sheet") at x=-14-2i
//   row z=30:  x=-14 Pamphlet; the 14 audiologs at x=-18-3i
//   row z=-20: x=-14 SensoryRoom (buttons labelled Theme1..4), -22 Basketball, -26 CheatLaptop, -30 DataCube
// A label (a child named for the look command, no collider) marks where a key of a row of same-named
// buttons sits, as the keys' own pivots sit on their panel.
using UnityEngine;
using UnitySampleAssets.ImageEffects;

public static partial class Scenes {
	static partial void ShipInteraction(Ship s) => InteractionProps.Build(s);
}

// The builder's parts, apart from the other areas' helpers in Scenes.
static class InteractionProps {
	// A prop: tagged for InterAction (unless told), with a box, a renderer and, if given, a sound.
	static GameObject Prop(string name, Vector3 pos, Vector3 size, Transform parent = null, string clip = null, bool interact = true, float length = 1f) {
		var g = B.Obj(name, parent, pos, interact ? "Interact" : null);
		g.Box(size);
		g.Add<MeshRenderer>(r => r.sharedMaterials = new[] { B.Mat(name) });
		if (clip != null) g.Add<AudioSource>(a => { a.clip = B.Clip(clip, length); a.playOnAwake = false; });
		return g;
	}
	static AudioSource Sound(GameObject g, string clip, float length = 1f, bool loop = false) =>
		g.Add<AudioSource>(a => { a.clip = B.Clip(clip, length); a.playOnAwake = false; a.loop = loop; });
	static AudioClip[] Clips(string name, int n) {
		var c = new AudioClip[n];
		for (int i = 0; i < n; i++) c[i] = B.Clip(name + (i + 1));
		return c;
	}

	public static void Build(Ship s) {
		PlayerParts(s);
		Furniture(s);
		Answering(s);
		Food(s);
		Kitchen(s);
		Pages(s);
		Audiologs(s);
		Toys(s);
	}

	// What the handlers need of the player: a camera that plays its pain animation, a hit mark (Life.Hit2),
	// a voice for farting, low-pass filters the wine turns on, blur on the weapon camera while reading.
	static void PlayerParts(Ship s) {
		if (!s.cam.GetComponent<Animation>())
			s.cam.Add<Animation>(a => { a.playAutomatically = false; a.clip = new AnimationClip("Hurt", 0.5f); a.clips = new[] { new AnimationClip("Die", 2f) }; });
		if (!s.player.GetComponent<AudioSource>()) s.player.Add<AudioSource>(a => a.playOnAwake = false);
		var mark = B.Obj("HitMark", B.Obj("HitPanel", s.gui.transform, new Vector3(0.5f, 0.5f, 0)).transform);
		mark.Add<UITexture>();
		s.life.hitObject = mark.transform; s.life.action = s.action; s.life.arcade = s.game.GetComponent<Arcade>();
		s.life.fartSound = B.Clip("fart");
		foreach (var w in s.weaponCam.GetComponentsInChildren<vp_FPSWeapon>(true))
			if (!w.GetComponent<AudioLowPassFilter>()) w.gameObject.Add<AudioLowPassFilter>(f => f.enabled = false);
		if (!s.weaponCam.GetComponent<AudioLowPassFilter>()) s.weaponCam.Add<AudioLowPassFilter>(f => f.enabled = false);
		if (!s.weaponCam.GetComponent<Blur>()) s.weaponCam.Add<Blur>(b => b.enabled = false);
		s.action.paperOut = Sound(B.Obj("PaperOut", s.game.transform), "paperout");
	}

	// Lockers, drawers, a grate, the shower, a chair, the keypad and its door.
	static void Furniture(Ship s) {
		var locker = Prop("Locker", new Vector3(-14, 1.2f, 1.5f), new Vector3(0.6f, 1.8f, 0.1f), clip: "lockerdoor");
		var open = B.Obj("LockerOpen", pos: new Vector3(-14, 1.2f, 1.5f)); open.transform.rotation = Quaternion.Euler(0, -100, 0);
		var shut = B.Obj("LockerShut", pos: new Vector3(-14, 1.2f, 1.5f));
		locker.Add<GrateMove>(g => { g.grate = false; g.destroy = false; g.canRotate = true; g.goRotate = false; g.speed = 4; g.checkDist = false;
			g.targetPosition1 = open.transform; g.targetPosition2 = shut.transform; });
		locker.Add<InteractText>(t => t.theText = "Use door");

		var vent = B.Obj("GrateFrame", pos: new Vector3(-22, 0.5f, 1.5f)); // the grate sits in its frame
		var grate = Prop("Great", Vector3.zero, new Vector3(1, 0.8f, 0.05f), vent.transform, "grate");
		grate.Add<GrateMove>(g => { g.ex = true; g.checkGo = false; g.speed = 0.2f; });
		var dresser = B.Obj("Dresser", pos: new Vector3(-18, 0.8f, 1.5f));
		var drawer = Prop("Great", Vector3.zero, new Vector3(0.5f, 0.2f, 0.4f), dresser.transform, "drawer");
		drawer.Add<GrateMove>(g => { g.grate = false; g.destroy = false; g.canBack = true; g.checkGo = false; g.speed = 0.1f; g.toPos = new Vector3(0, 0, -0.35f); });
		drawer.Add<SaveHelper>(h => { h.typeID = "Drawer"; h.numID = "1"; });
		drawer.Add<InteractText>(t => t.theText = "Use drawer");

		var shower = Prop("Shower", new Vector3(-26, 1.3f, 1.5f), new Vector3(0.15f, 0.15f, 0.1f), clip: "showerhandle");
		shower.Add<RotateAnimate>(r => r.toRot = new Vector3(0, 0, 90));
		var water = B.Obj("ShowerWater", pos: new Vector3(-26, 1.5f, 2f)); water.Add<ParticleSystem>(); Sound(water, "showerwater", 5, true).playOnAwake = true;
		B.Obj("ShowerHit", water.transform, new Vector3(0, -0.5f, 0.3f), layer: 2).Box(new Vector3(1, 2, 1), true); // the running water hurts
		var steam = B.Obj("ShowerSteam", pos: new Vector3(-26, 2f, 2f)); steam.Add<ParticleSystem>();
		water.SetActive(false); steam.SetActive(false);
		shower.Add<ButtonDoor>(b => { b.door = water; b.door2 = steam; });

		var chair = Prop("Chair", new Vector3(-30, 0.45f, 1.5f), new Vector3(0.5f, 0.9f, 0.5f));
		chair.Add<Rigidbody>(r => { r.drag = 3; r.constraints = RigidbodyConstraints.FreezeRotation; });

		// the keypad: keys 1-9 in rows, 0 below; the code opens the door beside it
		var door = B.Obj("KeypadDoor", pos: new Vector3(-35.5f, 1.1f, 2.5f));
		door.Box(new Vector3(1.2f, 2.2f, 1.5f), true);
		var panel = Prop("KeypadDoorPanel", Vector3.zero, new Vector3(1.2f, 2.2f, 0.1f), door.transform, interact: false);
		var auto = door.Add<AutoDoor>(d => { d.isLocked = true; d.door = panel.transform; d.openPos = new Vector3(0, 2.1f, 0); });
		var display = B.Obj("KeypadDisplay", pos: new Vector3(-34, 1.55f, 1.5f)).Add<TextMesh>();
		var keypad = B.Obj("Keypad", pos: new Vector3(-34, 1.2f, 1.5f));
		AudioClip beep = B.Clip("beep", 0.2f), error = B.Clip("keypaderror"), correct = B.Clip("keypadcorrect");
		for (int n = 0; n <= 9; n++) {
			Vector3 at = n == 0 ? new Vector3(0, -0.3f, 0) : new Vector3(((n - 1) % 3 - 1) * 0.1f, (1 - (n - 1) / 3) * 0.1f, 0);
			var key = Prop("numpad", at, new Vector3(0.08f, 0.08f, 0.03f), keypad.transform);
			key.Add<AudioSource>(a => { a.clip = beep; a.playOnAwake = false; });
			string digit = n.ToString();
			key.Add<PadButton>(p => { p.gText = display; p.currentNum = digit; p.wanted = "1234"; p.conDoor = auto; p.theAction = s.action; p.errorSound = error; p.correctSound = correct; });
			B.Obj("Digit" + n, key.transform, Vector3.zero);
		}
	}

	// Props that answer: lamp, radio, tape player, toilet, guitar, hand dryer, CRT, picture.
	static void Answering(Ship s) {
		var lamp = Prop("Lamp", new Vector3(-38, 1.2f, 1.5f), new Vector3(0.3f, 0.5f, 0.3f), clip: "lampclick");
		var bulb = B.Obj("LampBulb", lamp.transform, new Vector3(0, 0.2f, 0));
		bulb.Add<Light>(); bulb.Add<MeshRenderer>();

		var radio = Prop("Radio", new Vector3(-42, 1.1f, 1.5f), new Vector3(0.4f, 0.25f, 0.2f));
		Sound(radio, "radiosong", 30, true);

		var tape = Prop("TapePlayer", new Vector3(-46, 1.1f, 1.5f), new Vector3(0.3f, 0.1f, 0.2f), clip: "tape1", length: 4);
		tape.Add<HitSound>(h => h.randAudio = Clips("tape", 3));

		Prop("Toilet", new Vector3(-50, 0.4f, 1.5f), new Vector3(0.5f, 0.8f, 0.6f), clip: "flush", length: 4);

		var guitar = Prop("Guitar", new Vector3(-54, 1, 1.5f), new Vector3(0.35f, 1, 0.1f), clip: "strum1");
		guitar.Add<HitSound>(h => h.randAudio = Clips("strum", 6));

		var dryer = B.Obj("Dryer", pos: new Vector3(-58, 1.2f, 1.5f));
		Sound(dryer, "dryer", 3);
		dryer.Add<Animation>(a => { a.playAutomatically = false; a.clip = new AnimationClip("DryerShake", 3); });
		Prop("HandDryer", Vector3.zero, new Vector3(0.3f, 0.3f, 0.2f), dryer.transform);

		var crt = Prop("CRT", new Vector3(-62, 1.1f, 1.5f), new Vector3(0.5f, 0.4f, 0.4f));
		Sound(crt, "crthum", 5, true);
		var picture = B.Obj("CRTPicture", crt.transform, new Vector3(0, 0, -0.21f));
		picture.Add<MeshRenderer>();
		B.Obj("CRTLight", crt.transform, new Vector3(0, 0, -0.5f)).Add<Light>();
		crt.Add<ButtonDoor>(b => b.door = picture);

		var photo = Prop("picture", new Vector3(-66, 1.4f, 1.5f), new Vector3(0.5f, 0.4f, 0.05f));
		photo.Add<AudioSource>(a => { a.clip = B.Clip("picturestatic", 2); a.loop = true; a.mute = true; });
		photo.Add<Images>(i => { i.frames = new[] { B.Tex("static1"), B.Tex("static2") }; i.stay = new[] { B.Tex("photo1"), B.Tex("photo2"), B.Tex("photo3") }; });
	}

	// Food, drink and smoke, and the vending machine.
	static void Food(Ship s) {
		Prop("Food", new Vector3(-14.3f, 1, 11.5f), new Vector3(0.2f, 0.1f, 0.2f), clip: "eat");
		var can = B.Obj("Can", pos: new Vector3(-13.7f, 1, 11.5f));
		Sound(can, "caneat");
		Prop("CanFood", Vector3.zero, new Vector3(0.1f, 0.12f, 0.1f), can.transform);

		for (int i = 0; i < 6; i++) {
			var wine = Prop("Wine", new Vector3(-18.75f + 0.3f * i, 1, 11.4f), new Vector3(0.08f, 0.3f, 0.08f), clip: "gulp");
			B.Obj("WineLiquid", wine.transform).Add<MeshRenderer>();
			wine.Add<Life>();
		}

		var lit = B.Obj("LitCig", pos: new Vector3(-22, 1, 11.5f));
		Sound(lit, "smoke", 2);
		lit.Add<ParticleEmitter>(p => p.emit = false);
		lit.SetActive(false);
		Prop("FullCig", new Vector3(-22, 1, 11.5f), new Vector3(0.1f, 0.02f, 0.02f)).Add<ButtonDoor>(b => b.door = lit);

		var machine = B.Obj("VendingMachine", pos: new Vector3(-26, 1.3f, 11.5f));
		var soda = B.Obj("SodaCan", machine.transform, new Vector3(0, -0.9f, -0.2f), "Interact");
		soda.Box(new Vector3(0.07f, 0.12f, 0.07f));
		soda.Add<MeshRenderer>(r => r.sharedMaterials = new[] { B.Mat("can"), B.Mat("can2"), B.Mat("canlabel") });
		soda.Add<Life>(); Sound(soda, "drink");
		soda.SetActive(false);
		var button = Prop("Vending", Vector3.zero, new Vector3(0.1f, 0.1f, 0.05f), machine.transform, "vendbutton");
		button.GetComponent<Renderer>().material.color = Color.red;
		button.Add<ButtonDoor>(b => { b.numSodas = 3; b.door = soda; });
		B.Obj("VendingLabel", button.transform, new Vector3(0, 0.1f, 0)).Add<TextMesh>(t => t.text = "Soda");
	}

	// The toaster and the stove.
	static void Kitchen(Ship s) {
		var body = B.Obj("ToasterBody", pos: new Vector3(-30, 1, 11.5f));
		Prop("ToasterSlot", new Vector3(0, -0.053f, 0), new Vector3(0.25f, 0.02f, 0.2f), body.transform, interact: false);
		var toast = Prop("Toast", new Vector3(0, 0.017f, 0), new Vector3(0.12f, 0.12f, 0.02f), body.transform, "munch");
		toast.GetComponent<Renderer>().sharedMaterials = new[] { B.Mat("crust"), B.Mat("bread") };
		toast.Add<Rigidbody>();
		var lockPos = toast.Add<LockPosition>(l => l.maxY = 0.017f);
		var smoke = B.Obj("ToastSmoke", body.transform, new Vector3(0, 0.2f, 0)).Add<ParticleSystem>(p => p.playOnAwake = false);
		var lever = Prop("Toaster", Vector3.zero, new Vector3(0.04f, 0.04f, 0.06f), B.Obj("ToasterLever", body.transform, new Vector3(0.15f, 0, 0)).transform, "toasterdown");
		lever.Add<Toaster>(t => {
			t.toasterCoils = B.Mat("coils"); t.oColor = Color.gray; t.darkRed = new Color(0.6f, 0, 0);
			t.lightBrown = new Color(0.8f, 0.6f, 0.3f); t.darkBrown = new Color(0.45f, 0.3f, 0.1f); t.reallyDarkBrown = new Color(0.15f, 0.1f, 0.05f);
			t.smoke = smoke; t.toast = toast; t.sounds = new[] { B.Clip("toasterdown"), B.Clip("toasterpop") }; t.toastPos = lockPos;
		});

		// the stove: its knobs' pivots sit on the stove, each knob's box before its eye; eye 2 heats the pot
		var unit = B.Obj("StoveUnit", pos: new Vector3(-34, 0.9f, 11.5f));
		Sound(unit, "knob", 0.2f);
		var stove = B.Obj("Stove", unit.transform);
		var eyes = new Renderer[8];
		for (int i = 0; i < 8; i++) {
			eyes[i] = B.Obj("Eye" + i, stove.transform, new Vector3(-0.35f + 0.1f * i, 0.05f, 0.1f)).Add<MeshRenderer>();
			eyes[i].material.color = Color.black;
			Vector3 at = new Vector3(-0.35f + 0.1f * i, 0, -0.3f);
			var knob = B.Obj("StoveButton", stove.transform, tag: "Interact");
			knob.Add<BoxCollider>(c => { c.center = at; c.size = new Vector3(0.06f, 0.06f, 0.04f); });
			var eye = eyes[i].gameObject;
			knob.Add<ButtonDoor>(b => b.door = eye);
			B.Obj("Knob" + i, knob.transform, at);
		}
		Renderer Glow(string name) { var r = B.Obj(name, stove.transform).Add<MeshRenderer>(); r.material.color = new Color(1, 0.6f, 0); return r; }
		var pot = B.Obj("PotWater", stove.transform, new Vector3(-0.15f, 0.2f, 0.1f));
		pot.Add<MeshRenderer>(); Sound(pot, "boiling", 10, true);
		var boil = new ParticleEmitter[3];
		for (int i = 0; i < 3; i++) boil[i] = B.Obj("Boil" + i, pot.transform).Add<ParticleEmitter>();
		stove.Add<Stove>(t => { t.leftLight = Glow("LeftLight"); t.rightLight = Glow("RightLight"); t.eyes = eyes; t.boilPart = boil; t.potWater = pot.transform; });
		stove.Add<SaveHelper>(h => { h.typeID = "PotWater"; h.numID = "1"; });
	}

	// The 30 pages: each shows its own view (a screen texture) and is kept in StoredPages; the pamphlet.
	static void Pages(Ship s) {
		GameObject View(string name) {
			var v = B.Obj(name, s.gui.transform, new Vector3(0.5f, 0.5f, 0));
			v.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
			v.Add<GUITexture>(g => g.texture = B.Tex(name.ToLowerInvariant()));
			v.Add<TweenScale>(t => { t.duration = 0.25f; t.enabled = false; });
			Sound(v, "paper");
			v.SetActive(false);
			return v;
		}
		var pages = s.game.GetComponent<StoredPages>();
		pages.pages = new bool[30]; pages.pageObj = new GameObject[30];
		for (int i = 0; i < 30; i++) {
			var sheet = Prop("Sheet", new Vector3(-14 - 2 * i, 1, 21.5f), new Vector3(0.21f, 0.01f, 0.3f), clip: "paper");
			var view = View("Page" + i);
			int n = i;
			sheet.Add<ButtonDoor>(b => { b.pageNum = n; b.door = view; b.icon = B.Tex("pageicon" + n); });
			pages.pageObj[i] = sheet;
		}

		var pamp = Prop("Pamphlet", new Vector3(-14, 1, 31.5f), new Vector3(0.15f, 0.01f, 0.21f), clip: "pamphlet");
		B.Obj("PamphletCover", pamp.transform, new Vector3(0, 0.01f, 0)).Add<TextMesh>(t => t.text = "WELCOME ABOARD");
		s.action.pamp = pamp;
		s.action.pampPages = new[] { View("PampPage0"), View("PampPage1"), View("PampPage2") };
	}

	// The 14 audiologs: each tape's SubtitleManager shows its lines on the shared subtitle text.
	static void Audiologs(Ship s) {
		var logs = s.game.GetComponent<StoredLogs>();
		logs.logz = new bool[14]; logs.tapes = new AudioSource[14];
		var subs = B.Text("Subtitles", "", 0.5f, 0.075f, s.gui.transform);
		B.Text("SubtitleShadow", "", 0, 0, subs.transform);
		var status = B.Text("LogStatus", "", 0.9f, 0.1f, s.gui.transform);
		Font eng = B.Font("english"), chn = B.Font("chinese"), ru = B.Font("russian");
		var root = B.Obj("Audiologs");
		for (int i = 0; i < 14; i++) {
			var log = Prop("audiolog", new Vector3(-18 - 3 * i, 1, 31.5f), new Vector3(0.12f, 0.03f, 0.08f), root.transform, "tapestop");
			string n = "Log " + (i + 1);
			B.Obj("Tape", log.transform).Add<SubtitleManager>(m => {
				m.voiceClip = B.Clip("voice" + (i + 1), 8); m.subGUI = subs; m.fontSize = 26; m.thisIndex = i; m.logName = n;
				m.engFont = eng; m.chnFont = chn; m.ruFont = ru;
				m.subStatus = m.subStatus2 = m.subStatus3 = m.subStatus4 = m.subStatus5 = status;
				m.textTimes = new[] { 1f, 3f, 5f, 0f };
				m.subTextEng = new[] { n + ": day one.", "The engineNEWLINEhums.", "Out.", "" };
				m.subTextChn = new[] { n + ": 第一天。", "引擎NEWLINE嗡嗡作响。", "完毕。", "" };
				m.subTextRu = new[] { n + ": день первый.", "ДвигательNEWLINEгудит.", "Конец.", "" };
				m.subTextLat = new[] { n + ": Tag eins.", "Der MotorNEWLINEbrummt.", "Ende.", "" };
				m.subTextFr = new[] { n + " : jour un.", "Le moteurNEWLINEronronne.", "Fin.", "" };
			});
			B.Obj("TapeLight", log.transform, new Vector3(0, 0.02f, 0)).Add<ButtonDoor>().gameObject.Add<MeshRenderer>();
		}
	}

	// The sensory room's theme buttons, the basketball, the cheat laptop and the data cube.
	static void Toys(Ship s) {
		var room = B.Obj("SensoryRoom", pos: new Vector3(-14, 0, -15));
		var light = B.Obj("SensLight", room.transform, new Vector3(0, 2.5f, 0)); light.Add<Light>();
		var rain = B.Obj("Rain", room.transform); rain.Add<ParticleSystem>(); rain.SetActive(false);
		var flares = B.Obj("Flares", room.transform); flares.Add<Light>(); flares.SetActive(false);
		var movers = new MoveRotateScale[3];
		for (int i = 0; i < 3; i++) movers[i] = B.Obj("SensMover" + i, room.transform, new Vector3(i - 1, 3, 0)).Add<MoveRotateScale>(m => m.toPos = new Vector3(0, -1, 0));
		var sounds = new AudioSource[3];
		string[] themes = { "rainsounds", "forestsounds", "spacesounds" };
		for (int i = 0; i < 3; i++) sounds[i] = room.Add<AudioSource>(a => { a.clip = B.Clip(themes[i], 20); a.loop = true; a.enabled = false; });
		var sens = room.Add<SensoryRoom>(r => {
			r.wallMat = B.Mat("senswall"); r.floorMat = B.Mat("sensfloor"); r.grate = B.Obj("SensGrate", room.transform).Add<MeshRenderer>();
			r.wallColors = new[] { Color.white, Color.blue, Color.cyan, Color.green, Color.gray, Color.white, Color.gray, Color.black, Color.magenta, Color.red };
			r.lightThing = light; r.player = s.player.transform; r.flareLights = flares; r.rain = rain; r.movers = movers; r.rmSnd = sounds;
			r.snd = Sound(B.Obj("SensSound", room.transform), "themechange");
		});
		s.action.sensRoom = sens;
		var panel = B.Obj("SensPanel", pos: new Vector3(-14, 1.2f, -18.5f));
		for (int t = 1; t <= 4; t++) {
			Vector3 at = new Vector3((t - 2.5f) * 0.15f, 0, 0);
			var b = B.Obj("SensButton", panel.transform, tag: "Interact");
			b.Add<BoxCollider>(c => { c.center = at; c.size = new Vector3(0.1f, 0.1f, 0.03f); });
			Sound(b, "sensbutton", 0.2f);
			int state = t;
			b.Add<ButtonDoor>(d => d.numSodas = state);
			B.Obj("Theme" + t, b.transform, at);
		}

		var ball = Prop("Basketball", new Vector3(-22, 0.12f, -18.8f), new Vector3(0.24f, 0.24f, 0.24f), clip: "bounce");
		ball.Add<Rigidbody>(r => r.drag = 0.5f);
		if (s.save.basketball) Object.DestroyImmediate(s.save.basketball.gameObject);
		s.save.basketball = ball.transform;
		var holder = B.Obj("BallHolder", s.cam.transform, new Vector3(0.25f, -0.3f, 0.6f));
		var held = B.Obj("HeldBall", holder.transform).Add<MeshRenderer>(r => r.enabled = false);
		holder.SetActive(false);
		s.cam.Add<Basketball>(b => { b.ball = ball; b.ballHolder = held; });

		var laptop = Prop("CheatLaptop", new Vector3(-26, 1.2f, -18.5f), new Vector3(0.4f, 0.3f, 0.05f), interact: false);
		var lid = Prop("Laptop", new Vector3(0, -0.35f, 0.05f), new Vector3(0.4f, 0.03f, 0.3f), laptop.transform, "laptoplid");
		lid.Add<MoveRotateScale>(m => { m.toRot = new Vector3(-80, 0, 0); m.speed = 3; });
		var output = B.Obj("CheatOutput", laptop.transform, new Vector3(0, 0, -0.03f)).Add<TextMesh>();
		B.Obj("CheatCodes", s.game.transform).Add<CheatCodes>(c => c.outputText = output);

		var cube = Prop("DataCube", new Vector3(-30, 1.2f, -18.5f), new Vector3(0.2f, 0.2f, 0.2f));
		var view = B.Obj("DataCubeView", s.gui.transform, new Vector3(0.5f, 0.5f, 0));
		view.Add<GUITexture>(g => g.texture = B.Tex("datacubeview"));
		view.SetActive(false);
		B.Obj("CubeCore", cube.transform).Add<Datacube>(d => { d.view = view; d.enabled = false; });
	}
}
