// The ship's systems. The arrival stands at the world origin: on a fresh game the player starts in the
// shuttle at (0, 0, -1.0125) and rides north to the dock's stop (the shuttle's local z -34.41, the player at the
// origin facing +z; the leg after the 4 s stop is nil); the shuttle has no solid collider (the bus door and the
// briefcase are triggers, south of the origin). The PA ("PA" with two "Speaker"s) and the ambient sounds stand
// anywhere. The rest stands in x 45..95, z -95..5 (labels: children without a collider, to look at):
//   z -20.5 (stand at z -22): the fuse box at x 50 (WrongFuse; its door, FuseDoor, at 49.5); the spare fuse,
//           its slot (RealFuse) and the servers are the inventory's
//   x 60..70, z -29..-20: the lifts: LiftUp at (62, 0, -28) (walk in northwards against its back wall, step
//           off onto the upper deck, top y 4), LiftDown in the deck's hole at (66, 4, -23); the ghost on the deck
//   z -40.5 (stand at z -42): the spare canister (CannisterRight) at x 50, the pod's slot (LeftCannister) at
//           x 54, the med pod's status at x 56
//   z -58.5 (stand at z -60, on the engine floor): fuel cells Cell0..7 at x 50+0.4i, gear levers Lever0..3
//           at 56+0.5i, gear debris Debris0..2 at 61+0.6i, sliders Slider0..3 at 66+0.4i, EngineDoor at 71,
//           the aux power panel at 76 (AuxCover 75.5, Aux0..3 at 76+0.25i, AuxReset 77.1), the survey pod's
//           console at 81 (PodPatrol 80.75, PodHome 81, PodDeploy 81.25); the pod's bay at (81, 0.5, -70)
//   z -85 (stand at z -86.5): the props at x 46..88, a far machine (switched by distance) at (92, 1, -92)
using System.Linq;
using UnityEngine;

public static partial class Scenes {
	static partial void ShipSystems(Ship s) => SystemsParts.Build(s);
}

static class SystemsParts {
	static AudioSource Sound(GameObject g, string clip, float length = 1, bool loop = false, bool play = false) =>
		g.Add<AudioSource>(a => { a.clip = B.Clip(clip, length); a.loop = loop; a.playOnAwake = play; });
	static MeshRenderer Mats(GameObject g, string name, int n = 1) =>
		g.Add<MeshRenderer>(r => r.sharedMaterials = Enumerable.Range(0, n).Select(i => B.Mat(name + i)).ToArray());
	// A thing the player uses: tagged for InterAction, a box, a renderer; a label to look at, if named.
	static GameObject Use(string name, Transform parent, Vector3 pos, Vector3 size, string label = null) {
		var g = B.Obj(name, parent, pos, "Interact");
		g.Box(size);
		Mats(g, name);
		if (label != null) B.Obj(label, g.transform);
		return g;
	}
	// A button whose pivot sits on its panel (the handlers push it in and back to local zero): its box and label
	// stand where the button is.
	static GameObject Button(string name, Transform panel, Vector3 at, string label, string clip = "button") {
		var g = B.Obj(name, panel, tag: "Interact");
		g.Add<BoxCollider>(c => { c.center = at; c.size = new Vector3(0.12f, 0.12f, 0.05f); });
		Sound(g, clip, 0.3f);
		B.Obj(label, g.transform, at);
		return g;
	}
	static TextMesh Text(string name, Vector3 pos, string text, Transform parent = null) =>
		B.Obj(name, parent, pos).Add<TextMesh>(t => t.text = text);
	// A door that swings open (toward its open marker) when used as a "Locker".
	static GameObject Door(Transform parent, Vector3 pos, Vector3 size, string label, string clip) {
		var door = Use("Locker", parent, pos, size, label);
		Sound(door, clip);
		var open = B.Obj(label + "Open", parent, pos); open.transform.localRotation = Quaternion.Euler(0, -100, 0);
		var shut = B.Obj(label + "Shut", parent, pos);
		door.Add<GrateMove>(g => { g.grate = false; g.destroy = false; g.checkGo = false; g.checkDist = false; g.canRotate = true;
			g.goRotate = false; g.speed = 4; g.targetPosition1 = open.transform; g.targetPosition2 = shut.transform; });
		door.Add<InteractText>(t => t.theText = "Use door");
		return door;
	}

	public static void Build(Ship s) {
		var speakers = Announcements(s);
		Arrival(s);
		FuseBox(s);
		Lifts(s);
		Canisters(s);
		Engine(s);
		SurveyPod(s);
		Ambience(s, speakers[0].GetComponent<AudioSource>());
		Props(s);
	}

	// The PA: RandomSpeaker on the root sends the announcements to every Speaker by the ship's progress.
	static LoudSpeaker[] Announcements(Ship s) {
		var pa = B.Obj("PA", pos: new Vector3(70, 3, -50));
		var messages = Enumerable.Range(0, 16).Select(i => B.Clip("announcement" + i, 4)).ToArray();
		var random = Enumerable.Range(1, 3).Select(i => B.Clip("pasound" + i, 3)).ToArray();
		var speakers = new LoudSpeaker[2];
		for (int i = 0; i < 2; i++) {
			var g = B.Obj("Speaker", pa.transform, new Vector3(20 * i - 10, 0, 0));
			Sound(g, "announcement0", 4);
			speakers[i] = g.Add<LoudSpeaker>(l => { l.messagesEng = messages; l.randomSoundsEng = random; });
		}
		pa.Add<RandomSpeaker>(r => { r.audiologs = s.game.GetComponent<StoredLogs>().tapes; r.save = s.save; r.playerLife = s.life; });
		return speakers;
	}

	// The shuttle, its dock and the bay: ShuttleFly flies the player in on a fresh game, BusDoor lets them out.
	static void Arrival(Ship s) {
		var a = s.action;
		var dock = B.Obj("ShuttleDock", pos: new Vector3(0, 0, 34.40f));
		// 1.0125 m to ride: the step that passes -34.41 lands on the stop, so the player ends at the origin
		var shuttle = B.Obj("Shuttle", dock.transform, new Vector3(0, 0, -35.4125f));
		s.player.transform.position = shuttle.transform.position;
		var flight = Sound(shuttle, "shuttleflight", 12);
		shuttle.Add<AudioLowPassFilter>(f => f.cutoffFrequency = 1200);
		var stop = new Vector3(0, 0, -34.40f);
		var movers = new[] {
			shuttle.Add<MoveRotateScale>(m => { m.toPos = stop; m.speed = 1; m.enabled = false; }),
			shuttle.Add<MoveRotateScale>(m => { m.toPos = stop; m.enabled = false; }) };
		// the flight's clip: the shuttle has docked when the dock's announcement comes (an animation event)
		var docking = new AnimationClip("ShuttleArrival", 12);
		docking.AddEvent(new AnimationEvent { time = 11.6f, functionName = "DoArrival" });
		shuttle.Add<Animation>(an => an.clip = docking);
		var bus = B.Obj("Bus", shuttle.transform);
		Mats(bus, "shuttle", 8);
		a.shuttleLights = B.Obj("ShuttleLights", shuttle.transform, new Vector3(0, 2.2f, 0));
		a.shuttleLights.Add<Light>(l => { l.type = LightType.Spot; l.color = Color.white; l.range = 10; });
		a.shuttleBulb = B.Obj("Bulb", shuttle.transform, new Vector3(0, 2.3f, -0.6f)).Add<Light>();

		// the bus door behind the player (its door panel opens), the briefcase on the seat beside it, chiming
		var panel = B.Obj("BusDoorPanel", bus.transform, new Vector3(0, 1, -1.3f));
		panel.Add<Animation>(an => { an.playAutomatically = false; an.clip = new AnimationClip("BusDoorOpen", 1.5f); });
		var door = B.Obj("BusDoor", bus.transform, new Vector3(0, 1, -1.2f), "Interact");
		door.Box(new Vector3(1, 2, 0.1f), true);
		Sound(door, "busdoor", 2);
		door.Add<ButtonDoor>(d => { d.door = shuttle; d.door2 = panel; });
		var brief = B.Obj("Briefcase", bus.transform, new Vector3(0.8f, 0.6f, -0.9f));
		brief.Add<Animation>(an => { an.playAutomatically = false; an.clip = new AnimationClip("BriefcaseOpen", 1); });
		var handle = B.Obj("Briefcase", brief.transform, tag: "Interact");
		handle.Box(new Vector3(0.4f, 0.1f, 0.3f), true);
		Sound(handle, "briefcase");
		Sound(B.Obj("Chime", brief.transform), "chime", 2, true, true);

		// the bay: its gates, the dock pad and lamp, the sun outside, a ghost that looks in, the dome and the dust
		var gate = B.Obj("DockGate", pos: new Vector3(0, 2.5f, 3));
		gate.Add<Animation>(an => { an.playAutomatically = false; an.clips = new[] { new AnimationClip("GateOpen", 3), new AnimationClip("GateOpen2", 3), new AnimationClip("GateClose2", 3) }; });
		var gateSounds = new[] { Sound(B.Obj("GateSound1", gate.transform), "gateopen", 3), Sound(B.Obj("GateSound2", gate.transform, new Vector3(0, 0, 4)), "gateopen", 3) };
		var pad = B.Obj("DockPad", pos: new Vector3(0, 0.01f, 0)).Add<MeshRenderer>(r => r.sharedMaterials = new[] { B.Mat("dockpad") });
		a.dockLight = B.Obj("DockLamp", pos: new Vector3(0, 4, 2)).Add<Light>(l => l.color = Color.red);
		var sun = B.Obj("Sun", pos: new Vector3(0, 50, -50)).Add<Light>(l => { l.type = LightType.Directional; l.enabled = false; });
		B.Obj("GhostAstronautBay", B.Obj("DockGhost", pos: new Vector3(3, 0, 6)).transform).Add<MeshRenderer>();
		B.Obj("DockLook", pos: new Vector3(-3, 0, 6));
		B.Obj("Dome2", pos: new Vector3(0, 8, 0));
		var dust = B.Obj("AmbientDust", s.player.transform, layer: 11);
		dust.Add<ParticleSystem>(p => p.playOnAwake = false);
		a.ambientDust2 = B.Obj("AmbientDust2", pos: new Vector3(0, 2, 4)).Add<ParticleSystem>(p => p.playOnAwake = false);
		if (!a.crazyWhite) {
			a.crazyWhite = B.Prefab("CrazyWhite");
			a.crazyWhite.Add<EyeOpen>(e => e.face = B.Tex("white"));
		}
		// the ship's hum is muffled while the player is in the shuttle (BusDoor opens it up)
		s.game.transform.Find("ShipEngine").gameObject.Add<AudioLowPassFilter>(f => f.cutoffFrequency = 75);

		shuttle.Add<ShuttleFly>(f => {
			f.gate = gate; f.shuttle = bus; f.mover = movers; f.lightm = s.lights; f.action = a; f.shuttleSound = flight;
			f.star = B.Obj("Star", pos: new Vector3(0, 100, 400)).transform; f.gateSound = gateSounds;
			f.gSounds = new[] { B.Clip("gateopen", 3), B.Clip("gateclose", 3) }; f.bulb = a.shuttleBulb; f.sun = sun;
			f.dock = pad; f.docklight = a.dockLight;
		});
	}

	// The fuse box: the blown fuse (WrongFuse) pops out; the spare fuse and its slot are the inventory's.
	static void FuseBox(Ship s) {
		var box = B.Obj("FuseBox", pos: new Vector3(50, 1.2f, -20.5f));
		var holder = B.Obj("FuseHolder", box.transform);
		var wrong = Use("WrongFuse", holder.transform, Vector3.zero, new Vector3(0.1f, 0.2f, 0.1f));
		Sound(wrong, "fusespark", 1.5f);
		wrong.Add<Rigidbody>(r => r.isKinematic = true);
		Door(box.transform, new Vector3(-0.5f, 0, 0), new Vector3(0.05f, 0.5f, 0.4f), "FuseDoor", "fusedoor");
	}

	// Two lifts: one up through the deck, one down its hole; the up lift shows a ghost on its first ride.
	static void Lifts(Ship s) {
		void Slab(float x0, float x1, float z0, float z1) =>
			B.Obj("UpperDeck", pos: new Vector3((x0 + x1) / 2, 3.9f, (z0 + z1) / 2)).Box(new Vector3(x1 - x0, 0.2f, z1 - z0));
		Slab(58, 65, -26.9f, -20); Slab(67, 70, -26.9f, -20); Slab(65, 67, -26.9f, -24); Slab(65, 67, -22, -20);
		B.Obj("LiftWall", pos: new Vector3(62, 2, -27)).Box(new Vector3(1.6f, 4, 0.2f));
		var ghost = B.Obj("LiftGhost", pos: new Vector3(62, 4, -22));
		ghost.Add<MeshRenderer>(r => r.enabled = false);
		ghost.Add<MoveRotateScale>(m => { m.toPos = new Vector3(62, 4, -19); m.enabled = false; });
		var up = B.Obj("LiftUp", pos: new Vector3(62, 1, -28));
		up.Box(new Vector3(1.6f, 2, 1.6f), true);
		Sound(up, "liftup", 6);
		up.Add<Elevator>(e => { e.up = true; e.maxY = 4.5f; e.myName = "LiftUp"; e.ghost = ghost; e.engineAudioOff = true; });
		var down = B.Obj("LiftDown", pos: new Vector3(66, 3.5f, -23));
		down.Box(new Vector3(1.8f, 1.4f, 1.8f), true);
		Sound(down, "liftdown", 6);
		down.Add<Elevator>(e => { e.down = true; e.minY = 1; e.myName = "LiftDown"; e.engineAudioOn = true; });
	}

	// The med pod's coolant: the spare canister goes into the pod's slot.
	static void Canisters(Ship s) {
		var a = s.action;
		GameObject Warn(string name, string text, float x, bool on) {
			var t = Text(name, new Vector3(x, 2, -40.5f), text);
			t.gameObject.Add<MeshRenderer>(r => r.enabled = on);
			return t.gameObject;
		}
		Mats(B.Obj("RightCanisterProp", pos: new Vector3(50, 1, -40.5f)), "canister");
		B.Obj("CannisterRight", pos: new Vector3(50, 1, -40.5f), tag: "Interact").Box(new Vector3(0.3f, 0.5f, 0.3f));
		a.WarnText = Warn("WarnText", "SPARE COOLANT", 50, true);
		a.WarnText2 = Warn("WarnText2", "SPARE COOLANT: TAKEN", 50, false);
		a.leftCannister = B.Obj("LeftCannister", pos: new Vector3(54, 1, -40.5f));
		a.leftCannister.Box(new Vector3(0.3f, 0.5f, 0.3f));
		Mats(a.leftCannister, "canister").enabled = false;
		a.WarnText4 = Warn("WarnText4", "COOLANT EMPTY", 54, true);
		a.WarnText3 = Warn("WarnText3", "COOLANT OK", 54, false);
		a.MedPodStatus = Text("MedPodStatus", new Vector3(56, 2.2f, -40.5f), "Cryo-chamber B: <color=red>ERROR</color>\nCOOLANT EMPTY").gameObject;
	}

	// The engine: eight fuel cells, four gear levers and three pieces of debris bring it to half; the two pairs of
	// sliders then bring it to full (with aux power, engineAux). The aux power panel counts its buttons.
	static void Engine(Ship s) {
		var a = s.action;
		B.Obj("EngineFloor", pos: new Vector3(66, -0.05f, -59)).Box(new Vector3(36, 0.1f, 6));
		var cells = new MoveRotateScale[8];
		for (int i = 0; i < 8; i++) {
			var c = Use("FuelCell", null, new Vector3(50 + 0.4f * i, 1.2f, -58.5f), new Vector3(0.15f, 0.3f, 0.15f), "Cell" + i);
			Sound(c, "fuelcell");
			cells[i] = c.Add<MoveRotateScale>(m => m.toPos = c.transform.localPosition + new Vector3(0, 0, 0.3f));
		}
		var tank = B.Obj("FuelTank", pos: new Vector3(51.4f, 2.5f, -57.5f));
		Sound(tank, "goopfill", 3);
		a.goop = Enumerable.Range(0, 8).Select(i => Mats(B.Obj("Goop" + i, tank.transform, new Vector3(0.4f * i - 1.4f, 0, 0)), "goop")).ToArray();
		a.goopNoise = new[] { Sound(B.Obj("GoopNoise", tank.transform), "goopnoise", 5, true), Sound(B.Obj("GoopNoise", tank.transform), "goopnoise", 5, true) };
		a.fuelCellMat = B.Mat("fuelcellglow");
		a.fuelCellLights = B.Obj("FuelCellLights", tank.transform);
		a.fuelCellLights.Add<Light>();
		a.fuelCellLights.SetActive(false);

		a.leverMove = new MoveRotateScale[4];
		for (int i = 0; i < 4; i++) {
			var arm = B.Obj("LeverArm", pos: new Vector3(56 + 0.5f * i, 1.2f, -58.5f));
			Sound(arm, "lever");
			a.leverMove[i] = arm.Add<MoveRotateScale>(m => { m.toRot = new Vector3(60, 0, 0); m.speed = 3; });
			Use("GearLever", arm.transform, Vector3.zero, new Vector3(0.1f, 0.4f, 0.1f), "Lever" + i);
		}
		a.grDebris = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			var d = Use("GearDebris", null, new Vector3(61 + 0.6f * i, 1.2f, -58.5f), new Vector3(0.3f, 0.3f, 0.3f), "Debris" + i);
			d.Add<Rigidbody>(r => r.isKinematic = true);
			var jam = B.Obj("GearJam" + i, pos: new Vector3(61 + 0.6f * i, 1.6f, -58.3f));
			jam.Add<ParticleSystem>();
			d.Add<ButtonDoor>(b => b.door = jam);
			a.grDebris[i] = d;
		}

		// the sliders: each pair shares its percent text; the first slider also knows the second text
		var power = new[] { Text("EnginePowerA", new Vector3(66.2f, 2, -58.5f), "0%").gameObject, Text("EnginePowerB", new Vector3(67, 2, -58.5f), "0%").gameObject };
		var sliders = new MoveRotateScale[4];
		for (int i = 0; i < 4; i++) {
			var sl = Use("Slider", null, new Vector3(66 + 0.4f * i, 1.2f, -58.5f), new Vector3(0.1f, 0.15f, 0.1f), "Slider" + i);
			Sound(sl, "slider");
			sliders[i] = sl.Add<MoveRotateScale>(m => m.toPos = sl.transform.localPosition + new Vector3(0, 0.3f, 0));
			int pair = i / 2;
			sl.Add<ButtonDoor>(b => { b.door = power[pair]; if (pair == 0) b.door2 = power[1]; });
		}
		a.sliderMove = sliders.Concat(cells).ToArray();

		// the engine door, the gears behind it, the screens and texts that the repair changes
		var hatch = B.Obj("EngineHatch", pos: new Vector3(70.6f, 1.2f, -58.5f));
		Sound(hatch, "enginedoor");
		hatch.Add<MoveRotateScale>(m => { m.toRot = new Vector3(0, -100, 0); m.speed = 3; });
		Use("EngineDoor", hatch.transform, new Vector3(0.4f, 0, 0), new Vector3(0.8f, 1, 0.05f));
		a.gear = Enumerable.Range(0, 3).Select(i => B.Obj("Gear" + i, pos: new Vector3(70.6f + 0.3f * i, 1.2f, -57.5f)).Add<Gears>(g => g.enabled = false)).ToArray();
		var screens = B.Obj("EngineScreens", pos: new Vector3(71, 2.5f, -58.5f));
		screens.Add<Animation>(an => { an.playAutomatically = false; an.clip = new AnimationClip("ScreensOn", 2); });
		a.engineText = new[] { Text("EngineScreen0", new Vector3(-0.5f, 0, 0), "", screens.transform).gameObject, Text("EngineScreen1", new Vector3(0.5f, 0, 0), "", screens.transform).gameObject };
		a.engineString = new[] { "ENGINE ONLINE", "THRUST NOMINAL" };
		Text("TheEngineA", new Vector3(72, 2, -58.5f), "Engine A - Offline");
		Text("TheEngineB", new Vector3(73, 2, -58.5f), "Engine B - Offline");
		Text("EngLoad", new Vector3(74, 2, -58.5f), "Load: 0/100");
		a.bridgeEngineText = Text("BridgeEngine", new Vector3(75, 2.5f, -58.5f), "Engine: \n0/100");
		a.engineSounds = s.fps.engineSounds.transform.parent.gameObject;
		a.engineAux = true;

		// the aux power panel: its cover, four buttons and the reset button (AuxPowerReset)
		var aux = B.Obj("AuxPower", pos: new Vector3(76, 1.2f, -58.5f));
		Door(aux.transform, new Vector3(-0.5f, 0, 0), new Vector3(0.3f, 0.4f, 0.05f), "AuxCover", "panelcover");
		for (int i = 0; i < 4; i++) Button("AuxButton", aux.transform, new Vector3(0.25f * i, 0, 0), "Aux" + i);
		Button("AuxButtonReset", aux.transform, new Vector3(1.1f, 0, 0), "AuxReset").Add<AuxPowerReset>();
	}

	// The survey pod in its bay, its console and status; with aux power it patrols and comes home, or is deployed.
	static void SurveyPod(Ship s) {
		var pod = B.Obj("SurveyPod", pos: new Vector3(81, 0.5f, -70));
		pod.Box(new Vector3(1, 1, 1), true);
		pod.Add<Rigidbody>(r => { r.isKinematic = true; r.useGravity = false; });
		pod.Add<NavMeshAgent>(n => n.speed = 4);
		Sound(pod, "podmotor", 4, true);
		Mats(pod, "surveypod");
		pod.Add<Life>(l => l.surveypod = true);
		var body = B.Obj("PodBody", pod.transform);
		Mats(body, "podbody");
		var laser = B.Obj("PodLaser", pod.transform);
		laser.Add<Light>(l => l.color = Color.red);
		laser.SetActive(false);
		var scan = B.Obj("ScanLine", pod.transform);
		scan.Add<LineRenderer>();
		scan.SetActive(false);
		B.Obj("PodLight", pod.transform, new Vector3(0, 0.6f, 0)).Add<Light>();
		B.Obj("Parachute", pod.transform, new Vector3(0, 1, 0)).Add<MeshRenderer>(r => r.enabled = false);
		var bay = B.Obj("PodBayDoor", pos: new Vector3(81, 1, -68.5f));
		Mats(bay, "baydoor");
		Sound(B.Obj("BayDoorSound", bay.transform), "baydoor", 2);
		var bayDoor = bay.Add<GrateMove>(g => { g.grate = false; g.destroy = false; g.checkGo = false; g.speed = 0.3f; g.toPos = new Vector3(81, 3, -68.5f); });

		var console = B.Obj("SurveyConsole", pos: new Vector3(81, 1.2f, -58.5f));
		Button("SurveyPatrol", console.transform, new Vector3(-0.25f, 0, 0), "PodPatrol").Add<ButtonDoor>(b => b.door = pod);
		Button("SurveyHome", console.transform, Vector3.zero, "PodHome").Add<ButtonDoor>(b => b.door = pod);
		Button("SurveyDeploy", console.transform, new Vector3(0.25f, 0, 0), "PodDeploy").Add<ButtonDoor>(b => b.door2 = pod);
		var status = Text("PodStatus", new Vector3(81, 2, -58.5f), "Docked");
		var print = Text("PrintOut", new Vector3(82, 1.5f, -58.5f), "Last survey: none").gameObject;
		var print2 = Text("PrintOut2", new Vector3(82, 1.5f, -58.5f), "Survey pod deployed").gameObject;
		print2.SetActive(false);
		pod.Add<SurveyPod>(p => { p.door = bayDoor; p.maxTravel = 8; p.status = status; p.printOut = print; p.printOut2 = print2; p.body = body.transform; p.myLaser = laser; });
		s.save.surveyPod = pod;
		s.save.numText = Enumerable.Range(0, 3).Select(i => Text("NumText" + i, new Vector3(82, 2.2f - 0.1f * i, -58.5f), "")).ToArray();
	}

	// The ambient sounds around the player, the engine's hum that fades by height, things that switch by distance.
	static void Ambience(Ship s, AudioSource speaker) {
		var ambient = B.Obj("AmbientSounds", s.player.transform);
		ambient.Add<AudioDistortionFilter>(f => f.enabled = false);
		var sounds = ambient.Add<RandomSounds>(r => {
			r.audio = Sound(ambient, "ambient1", 4); r.speaker = speaker;
			r.sounds = Enumerable.Range(1, 4).Select(i => B.Clip("ambient" + i, 4)).ToArray();
			r.natureSounds = Enumerable.Range(1, 3).Select(i => B.Clip("nature" + i, 6)).ToArray();
			r.csounds = Enumerable.Range(1, 2).Select(i => B.Clip("whisper" + i, 3)).ToArray();
		});
		s.late += () => sounds.crazy = s.game.GetComponentInChildren<HallucinateEffects>(true);
		s.fps.engineSounds.transform.parent.gameObject.Add<HeightAudio>();
		s.fps.engineSounds.gameObject.Add<AudioLowPassFilter>(f => f.enabled = false);

		var far = B.Obj("FarMachine", pos: new Vector3(92, 1, -92));
		Mats(far, "machine");
		Sound(far, "machinehum", 5, true, true);
		far.Add<AudioPriorityDistance>();
		B.Obj("Disabler", far.transform).Add<Disabler>(d => d.maxDist = 20);
	}

	// The world's small props, in a row at z -85.
	static void Props(Ship s) {
		GameObject At(string name, float x, float y = 1.2f) => B.Obj(name, pos: new Vector3(x, y, -85));
		var lamp = At("FlickerLamp", 46, 2.5f);
		lamp.Add<Light>(); Mats(lamp, "lampglass");
		lamp.Add<Flicker>(f => { f.matFlicker = true; f.waitTime = 0.8f; });
		Mats(At("PaintedPanel", 48), "panel", 2).gameObject.Add<RandomColor>(c => c.index = 1);
		Mats(At("StaticScreen", 50), "screen").gameObject.Add<RandomOffset>(o => o.noiseMat = B.Mat("noise"));
		var chair = At("OddChair", 52, 0.5f);
		chair.Box(new Vector3(0.5f, 1, 0.5f)); Mats(chair, "chair");
		chair.Add<RandomPosition>(p => { p.newPosition = new Vector3(52.5f, 0.5f, -83.5f); p.newEulerAngles = new Vector3(0, 140, 0); });
		At("BookText", 54).Add<TextMesh>(t => t.text = "Ship's log").gameObject.Add<RandomModifier>(m => { m.newText = "DON'T SLEEP"; m.maxValue = 1; m.myValue = 0; });
		var readout = At("Readout", 56, 2);
		readout.Add<RandomNumbersThing>(r => { r.theText = Text("ReadoutPercent", Vector3.zero, "", readout.transform); r.theText2 = Text("ReadoutHours", new Vector3(0, -0.2f, 0), "", readout.transform); });
		var pulse = At("PulseLight", 58, 2);
		Mats(pulse, "pulse");
		pulse.Add<ScaleBounce>(b => { b.wantedScale = Vector3.one * 1.2f; b.offScale = Vector3.one * 0.8f; b.change = true; });
		At("GaugeNeedle", 60).Add<SmoothRandomPosition>(n => n.needle = true);
		Mats(At("FloatingDust", 62, 2), "dust").gameObject.Add<TrueSmoothPosition>(t => t.size = 0.2f);
		B.Obj("Sign", At("SignHolder", 64, 2).transform).Add<UnparentMe>(u => u.newName = "LooseSign");
		var spark = At("SparkZone", 66, 0.5f);
		spark.Box(Vector3.one, true);
		spark.Add<TriggerToggle>();
		var vent = At("VentZone", 68, 0.5f);
		vent.Box(new Vector3(1.5f, 1, 1.5f), true); Mats(vent, "ventzone");
		vent.Add<VentTrigger>(v => v.ventCheck = true);
		var planet = At("PlanetWindow", 70, 1);
		planet.Box(new Vector3(1.5f, 2, 1.5f), true); Mats(planet, "planetzone");
		planet.Add<PlanetTrigger>();
		At("ShipClock", 72, 2).Add<TextMesh>().gameObject.Add<TimeTracker>();
		At("TimerBox", 73).Add<Timer>();
		var holo = At("Hologram", 74, 1.5f);
		holo.Add<DisableWhenNear>(d => { d.distance = 5; d.thing = Mats(holo, "hologram"); });
		Mats(At("LooseDebris", 76, 0.2f), "debris").gameObject.Add<DistanceDestruct>();
		var curtain = At("Curtain", 78, 1.5f);
		curtain.Add<Cloth>(); curtain.Add<ClothDisable>();
		var twitch = At("TwitchBlock", 80, 0.5f);
		twitch.Add<MeshCollider>(); Mats(twitch, "block"); twitch.Add<ColliderTwitch>();
		var can = At("FallingCan", 80, 2);
		can.Box(new Vector3(0.1f, 0.15f, 0.1f)); Mats(can, "can"); Sound(can, "canhit1", 0.5f);
		can.Add<Rigidbody>(r => r.isKinematic = true);
		can.Add<HitSound>(h => { h.randAudio = new[] { B.Clip("canhit1", 0.5f), B.Clip("canhit2", 0.5f) }; h.delayPhysics = true; });
		Sound(At("Jukebox", 82, 1), "jukebox", 10).gameObject.Add<PlaySoundAtStart>();
		var urinal = At("Urinal", 84, 1);
		var bowl = Mats(urinal, "urinal", 5);
		var spray = B.Obj("UrinalSpray", urinal.transform).Add<ParticleEmitter>(p => p.emit = false);
		urinal.Add<UrinalEye>(u => { u.toilet = bowl; u.toiletAudio = Sound(urinal, "flush", 3); u.toiletEmit = spray; });
		var scanner = At("Scanner", 86, 1);
		scanner.transform.rotation = Quaternion.Euler(0, 180, 0);
		Sound(scanner, "scannerbeep", 0.5f);
		var white = B.Prefab("ScannerWhite");
		white.Add<EyeOpen>(e => e.face = B.Tex("white"));
		scanner.Add<ScannerEye>(e => {
			e.thing = Mats(B.Obj("ScannerBody", scanner.transform), "scanner", 6); e.thing2 = Mats(B.Obj("ScannerLens", scanner.transform), "lens", 4);
			e.redCol = Color.red; e.defCol = Color.green; e.yelCol = Color.yellow; e.whiteOpen = white;
		});
		Mats(At("DistantPanel", 88, 1.5f), "distantpanel").gameObject.Add<DisableByDistance>();
	}
}
