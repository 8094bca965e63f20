// The ship's enemies (z 50..95, behind a wall at z = 47; each enemy's sight, alarm and Disabler distance
// is shorter than its distance to z = 45, and the robots stand still (wait) until TriggerEnemy or a shot):
//   robots  x -60..-24: Hunter (-60,0,86) woken by WakeTrigger (-60,1,78); Robot1..3 at x -40/-37/-34,
//           z 70 (shoot from -37,0,66); a flybot (FlybotEye) home at (-37,2.5,76); the robots with the
//           kill switches Thing (-28,0,70) and Thing2 (-24,0,70) on their backs (stand at z 68)
//   sentries: a security camera (CamMark, its head "Shooter") at (25,3,82) that spawns robots, with its
//           switch DisableCamera at (21,1.2,76); a turret (TurretMark) at (45,3,82); both look down -z at
//           the player standing at z 74..78
//   droid   (DroidMark) at (5,0,82) looking -z, a food tin (TinMark) behind it at (5,1,86); the cleaner
//           (CleanerLabel) at (12,0,90); twelve pod spawners in the corner x 84..96, z 87..95
//   props   row z 60 (stand 2.5 m before, at z 57.5; look <Name>Mark): x 56 Jug, 59 Soda, 62 Radio,
//           65 Field, 68 VentCover (on the floor), 71 MProjector, 74 CRT, 77 Lamp, 80 PowerBox
//   hallucinations: the singing sphere (SingSphere) at (-80,1.5,65), the rain at (-80,3,62); the spooky
//           mask at (-90,1.5,90) drifts to (-90,0,80)
// The player's death (eyes, pain sounds, hit mark texture) and the hallucinations (a child of _Game) are set here.
using System.Linq;
using UnityEngine;

public static partial class Scenes {
	static AudioSource EnSound(GameObject g, string clip, bool play = false, bool loop = false, float length = 1) =>
		g.Add<AudioSource>(a => { a.clip = B.Clip(clip, length); a.playOnAwake = play; a.loop = loop; });
	static MeshRenderer EnMats(GameObject g, string name, int n) =>
		g.Add<MeshRenderer>(r => r.sharedMaterials = Enumerable.Range(0, n).Select(i => B.Mat(name + i)).ToArray());
	static GameObject EnMark(string name, GameObject on) => B.Obj(name, on.transform);
	// An effect to instantiate: its sound plays as it appears; parts are loose rigidbodies.
	static GameObject EnFx(string name, string clip, params string[] parts) {
		var p = B.Prefab(name);
		if (clip != null) EnSound(p, clip, true, length: 2);
		for (int i = 0; i < parts.Length; i++) {
			var g = B.Obj(parts[i], p.transform, new Vector3(0.4f * i, 0.5f, 0));
			g.Box(Vector3.one * 0.3f);
			g.Add<Rigidbody>(r => r.isKinematic = true);
		}
		return p;
	}
	static GameObject EnEye(string name, string face, bool close) {
		var p = B.Prefab(name);
		if (close) p.Add<EyeClose>(e => e.face = B.Tex(face));
		else p.Add<EyeOpen>(e => e.face = B.Tex(face));
		return p;
	}

	static partial void ShipEnemies(Ship s) {
		B.Obj("EnemyWall", pos: new Vector3(0, 1.5f, 47)).Box(new Vector3(200, 3, 0.4f));
		if (!s.enemies.GetComponent<AudioSource>()) s.enemies.gameObject.Add<AudioSource>(a => a.playOnAwake = false);

		var white = EnEye("WhiteFlash", "white", false);
		var l = s.life;
		l.eyeClose = EnEye("EyeClose", "black", true);
		l.eyeOpen = EnEye("EyeOpen", "black", false);
		l.whiteOpen = white;
		l.painSounds = Enumerable.Range(1, 16).Select(i => B.Clip("pain" + i, 0.5f)).ToArray();
		l.theTexture = B.Tex("hitmark");
		l.sav = s.save;
		l.hallucinate = EnHallucinations(s, white);

		EnRobots(s);
		var turret = EnSentries(s);
		EnDroids(s);
		EnProps(turret);
		var t = s.enemies;
		s.save.enemy = new bool[t.GetComponentsInChildren<RobotAI>().Length + t.GetComponentsInChildren<ShooterAI>().Length + t.GetComponentsInChildren<Flybot>().Length];
	}

	// A walking robot (named Enemy, as Life wants it): it waits unless told, hurts on being hit and
	// leaves its debris when it dies.
	static RobotAI EnRobot(GameObject r, string mark, GameObject debris, float lives = 1, bool wait = true) {
		r.layer = 9;
		r.Box(new Vector3(0.6f, 2, 0.6f)).center = new Vector3(0, 1, 0);
		r.Add<NavMeshAgent>(n => { n.speed = 2; n.stoppingDistance = 0.95f; });
		r.Add<AudioSource>(a => a.playOnAwake = false);
		r.Add<Animation>(a => { a.playAutomatically = false; a.clip = new AnimationClip("Flinch", 0.3f); });
		B.Obj("Sparks", r.transform, new Vector3(0, 1.5f, 0)).Add<ParticleRenderer>();
		var hum = EnSound(B.Obj("Sound", r.transform), "robothum", loop: true, length: 4);
		EnSound(B.Obj("Voice", r.transform, new Vector3(0, 1.8f, 0)), "robotpowerdown").gameObject.Add<AudioEchoFilter>();
		r.Add<Life>(f => { f.lives = lives; f.hitSound = B.Clip("robothit", 0.3f); f.spill = debris; f.resetPos = r.transform; f.mainBody = r; });
		if (mark != null) B.Obj(mark, r.transform, new Vector3(0, 1.2f, 0));
		return r.Add<RobotAI>(a => { a.wait = wait; a.thisSound = hum; a.wanderDist = 3; });
	}

	// A kill switch on a robot's back (InterAction's Thing/Thing2): its light (door) and the collider it sits in.
	static void EnKillSwitch(GameObject robot, GameObject back, string name) {
		back.Add<Animation>(a => { a.clip = new AnimationClip("Blink", 1) { wrapMode = WrapMode.Loop }; });
		var light = B.Obj(name + "Light", back.transform, new Vector3(0, 0.2f, -0.1f));
		EnMats(light, "robotback", 4);
		var sw = B.Obj(name, back.transform, new Vector3(0, 0, -0.2f), "Interact");
		sw.Box(new Vector3(0.2f, 0.2f, 0.2f));
		EnSound(sw, "switchoff");
		sw.Add<ButtonDoor>(d => d.door = light);
		sw.Add<Life>(f => f.mainBody = robot);
	}

	static void EnRobots(Ship s) {
		var e = s.enemies;
		var debris = EnFx("RobotDebris", "robotexplode", "Head", "Arm", "Leg");
		var hunter = EnRobot(B.Obj("Enemy", e, new Vector3(-60, 0, 86)), "HunterEye", debris, 2);
		var wake = B.Obj("WakeTrigger", pos: new Vector3(-60, 1, 78), layer: 2);
		wake.Box(new Vector3(4, 2, 1.5f), true); wake.Add<MeshRenderer>();
		wake.Add<TriggerEnemy>(t => t.enemy = hunter);
		for (int i = 0; i < 3; i++) EnRobot(B.Obj("Enemy", e, new Vector3(-40 + 3 * i, 0, 70)), "Robot" + (i + 1), debris);
		B.Obj("BrokenShell", hunter.transform).Add<BrokeRobot>();
		// the kill switches: Thing three levels below its robot, Thing2 two
		var t1 = EnRobot(B.Obj("Enemy", e, new Vector3(-28, 0, 70)), null, debris).gameObject;
		var back = B.Obj("Back", B.Obj("Model", t1.transform).transform, new Vector3(0, 1.3f, -0.4f));
		back.Box(new Vector3(0.3f, 0.3f, 0.1f));
		EnKillSwitch(t1, back, "Thing");
		var t2 = EnRobot(B.Obj("Enemy", e, new Vector3(-24, 0, 70)), null, debris).gameObject;
		var back2 = B.Obj("Back2", t2.transform, new Vector3(0, 1.3f, -0.4f));
		back2.Add<SphereCollider>(c => c.radius = 0.15f);
		EnKillSwitch(t2, back2, "Thing2");

		var fly = B.Obj("Enemy", e, new Vector3(-37, 2.5f, 76), layer: 9);
		fly.Add<SphereCollider>(c => c.radius = 0.4f);
		fly.Add<Flybot>(f => { f.wanderDist = 1; f.hitRange = 2.5f; });
		fly.Add<Life>(f => { f.doSaveDeath = false; f.flySaveDeath = true; f.flyBody = EnFx("FlybotParts", "flybotexplode", "Rotor", "Shell"); f.addDisabler = true; f.disablerDist = 30; });
		EnMark("FlybotEye", fly);
	}

	// A security camera (canFire false: spawns robots) or a turret (its AutoFire shoots), hung from a mount
	// that sweeps; the head is named Shooter as Life wants it.
	static ShooterAI EnSentry(Ship s, string name, Vector3 pos, bool canFire, GameObject robot) {
		var mount = B.Obj(name, s.enemies, pos);
		var sweep = new AnimationClip("sweep", 4) { wrapMode = WrapMode.Loop };
		var anim = mount.Add<Animation>(a => { a.clip = sweep; a.clips = new[] { sweep }; });
		var head = B.Obj("Shooter", mount.transform, layer: 9);
		head.transform.localRotation = Quaternion.Euler(10, 180, 0);
		head.Box(new Vector3(0.6f, 0.6f, 0.6f));
		EnSound(head, "alarm");
		head.Add<SmoothLookAt>(a => { a.target = s.player.transform.Find("Target"); a.enabled = false; });
		var fire = head.Add<AutoFire>(f => { f.fireSound = B.Clip("turretfire", 0.3f); f.enabled = false; });
		var lights = B.Obj("Appendages", head.transform);
		B.Obj("Light", lights.transform).Add<Light>();
		var cone = B.Obj("ViewCone", head.transform).Add<MeshRenderer>();
		B.Obj("Spot", head.transform).Add<ShooterSpot>(p => { p.rad = 0.5f; p.distance = 12; });
		var laser = B.Obj("Laser", head.transform);
		laser.Add<LineRenderer>(r => r.enabled = false);
		laser.Add<LaserThing>(t => t.cone = cone);
		if (!canFire) EnMats(B.Obj("NewSecurityCamera", head.transform), "securitycamera", 1);
		EnMark(canFire ? "TurretMark" : "CamMark", head);
		head.Add<Life>(f => { f.anim = anim; f.deathSound = B.Clip("sentrydeath"); f.isCamera = !canFire; });
		return head.Add<ShooterAI>(a => {
			a.autoFire = fire; a.canFire = canFire; a.doAddDisabler = false; a.maxDist = 15; a.appendages = lights; a.parentAnim = anim;
			a.flares = new[] { new Flare(), new Flare() }; a.viewCone = cone; a.enemy = robot;
			a.spawnPoint = B.Obj(name + "Spawn", pos: pos + new Vector3(0, -3, 4));
		});
	}

	static ShooterAI EnSentries(Ship s) {
		var robot = B.Prefab("CamRobot");
		EnRobot(robot, null, EnFx("CamRobotDebris", "robotexplode", "Head"), 1, false);
		robot.GetComponent<Life>().changeName = true; robot.GetComponent<Life>().newName = "Enemy";
		EnSound(B.Obj("SpawnSound", robot.transform), "robotspawn", true);
		var cam = EnSentry(s, "SecurityCam", new Vector3(25, 3, 82), false, robot);
		var turret = EnSentry(s, "Turret", new Vector3(45, 3, 82), true, null);
		// the camera's own switch (InterAction.DisableCamera), on a post at (21,1.2,76)
		var off = B.Obj("DisableCamera", pos: new Vector3(21, 1.2f, 76), tag: "Interact");
		off.Box(new Vector3(0.2f, 0.2f, 0.2f)); EnSound(off, "camswitch");
		off.Add<ButtonDoor>(d => d.door = cam.transform.parent.gameObject);
		// the terminal's Disable buttons switch these off too
		var console = s.game.GetComponent<ComputerConsole>();
		if (console) {
			console.camerasToDisable = console.camerasToDisable.Append(cam.transform.parent.gameObject).ToArray();
			console.turretsToDisable = console.turretsToDisable.Append(turret.transform.parent.gameObject).ToArray();
		}
		return turret;
	}

	// The protocol droid, the cleaner and the pod spawners.
	static void EnDroids(Ship s) {
		var root = B.Obj("DroidBase", pos: new Vector3(5, 0, 82));
		root.transform.rotation = Quaternion.Euler(0, 180, 0);
		root.Add<NavMeshAgent>(n => { n.speed = 0; n.stoppingDistance = 2; });
		EnSound(root, "droidstep", length: 0.3f);
		var droid = B.Obj("ProtocolDroid", root.transform, layer: 9);
		droid.Box(new Vector3(0.8f, 1.8f, 0.6f)).center = new Vector3(0, 0.9f, 0);
		droid.Add<Animator>();
		EnSound(droid, "droidservo", loop: true, length: 2);
		var head = B.Obj("Head", droid.transform, new Vector3(0, 1.6f, 0));
		EnSound(head, "droidvoice");
		B.Obj("Eye", head.transform, new Vector3(0, 0, 0.2f));
		B.Obj("Center", droid.transform, new Vector3(0, 1, 0));
		EnMark("DroidMark", droid).transform.localPosition = new Vector3(0, 1, 0);
		droid.Add<Droid>(d => {
			d.barks = new[] { B.Clip("bark1", 1.5f), B.Clip("bark2", 1.5f) }; d.bloop = B.Clip("bloop", 0.3f);
			d.blowUpSound = B.Clip("droidblowup", 2); d.idleSound = B.Clip("droididle"); d.sounds = new[] { B.Clip("droidstep", 0.3f) };
		});
		droid.Add<Life>(f => {
			f.deb = EnFx("DroidParts", null, "LeftUp", "LeftDown", "RightUp", "RightDown", "Head", "Part");
			f.spill = EnFx("DroidBlast", "explosion"); f.addDisabler = true; f.disablerDist = 30;
		});
		var tin = B.Obj("FoodTin", pos: new Vector3(5, 1, 86));
		EnSound(tin, "caneat");
		var food = B.Obj("CanFood", tin.transform, tag: "Interact");
		food.Box(new Vector3(0.2f, 0.2f, 0.2f)); food.Add<MeshRenderer>();
		EnMark("TinMark", food);

		var cleaner = B.Obj("Cleaner", pos: new Vector3(12, 0, 90));
		cleaner.Add<NavMeshAgent>(n => n.speed = 2);
		EnSound(cleaner, "cleanerbeep");
		var body = B.Obj("CleanerBody", cleaner.transform, new Vector3(0, 0.3f, 0));
		body.Add<MeshRenderer>(); EnSound(body, "cleanerhum", true, true, 3);
		B.Obj("CleanerText", cleaner.transform, new Vector3(0, 1, 0)).Add<TextMesh>();
		B.Obj("CleanerLight", cleaner.transform).Add<Projector>();
		var shell = B.Obj("Enemy", cleaner.transform, new Vector3(0, 0.3f, 0), "Interact");
		shell.Box(new Vector3(0.8f, 0.6f, 0.8f));
		EnSound(shell, "cleanerbreak");
		shell.Add<Rigidbody>(r => { r.isKinematic = true; r.useGravity = false; });
		shell.Add<Life>(f => { f.cleaner = true; f.doSaveDeath = false; f.doDestroy = false; });
		EnMark("CleanerLabel", shell);
		cleaner.Add<CleanRobot>(c => c.msg = new[] { "Standing by", "Cleaning" });
		B.Obj("Disabler", cleaner.transform).Add<Disabler>(d => d.maxDist = 30);

		// pod robots and flybots, spawned far from the player; each sleeps again once the player is 30 m away
		var podRobot = B.Prefab("PodRobot");
		EnRobot(podRobot, null, EnFx("PodRobotDebris", "robotexplode", "Head"), 1, false).myIndex = 9999;
		var podFly = B.Prefab("PodFlybot");
		podFly.layer = 9;
		podFly.Add<SphereCollider>(c => c.radius = 0.4f);
		podFly.Add<Flybot>(f => { f.myIndex = 9999; f.hitRange = 2.5f; });
		podFly.Add<Life>(f => f.flyBody = EnFx("PodFlybotParts", "flybotexplode", "Rotor"));
		foreach (var p in new[] { podRobot, podFly }) {
			EnSound(B.Obj("SpawnSound", p.transform), "podspawn", true);
			var life = p.GetComponent<Life>();
			life.changeName = true; life.newName = "Enemy"; life.doSaveDeath = false; life.addDisabler = true; life.disablerDist = 30;
		}
		for (int i = 0; i < 12; i++)
			B.Obj("PodSpawner", pos: new Vector3(84 + 4 * (i % 4), 0, 87 + 4 * (i / 4))).Add<PodSpawner>(p => { p.enemyPrefab = podRobot; p.enemyPrefab2 = podFly; });

		var mask = B.Obj("SpookyMask", pos: new Vector3(-90, 1.5f, 90));
		mask.Add<NavMeshAgent>();
		var spooky = B.Obj("Mask", B.Obj("MaskLooker", mask.transform).transform);
		spooky.Add<MeshRenderer>(); EnSound(spooky, "maskwhisper", true, true, 6);
		spooky.Add<SpookyMask>(m => { m.target = B.Obj("MaskTarget", pos: new Vector3(-90, 0, 80)).transform; m.whiteout = EnEye("MaskWhiteout", "white", false); });
	}

	// Props that die their own way when shot.
	static void EnProps(ShooterAI turret) {
		GameObject Prop(string name, int i, Vector3 size, float y = 1.2f) {
			var g = B.Obj(name, pos: new Vector3(56 + 3 * i, y, 60));
			g.Box(size);
			EnMark(name + "Mark", g);
			return g;
		}
		Prop("Jug", 0, new Vector3(0.3f, 0.4f, 0.3f)).Add<Life>(f => f.hitFX = EnFx("GlassShards", "glassbreak", "Shard"));
		var sprayFx = EnFx("SodaSpray", "sodaspray");
		sprayFx.Add<ParticleEmitter>(); B.Obj("Fizz", sprayFx.transform).Add<ParticleEmitter>();
		Prop("Soda", 1, new Vector3(0.15f, 0.25f, 0.15f)).Add<Life>(f => f.hitFX = sprayFx);
		var radio = Prop("Radio", 2, new Vector3(0.4f, 0.25f, 0.2f));
		EnSound(radio, "radiosong", true, true, 30); radio.Add<Life>();

		// the field, powered by the turret, and its shutdown switch
		var field = Prop("Field", 3, new Vector3(2, 2.5f, 0.1f), 1.25f);
		field.Add<ButtonDoor>(d => d.door = turret.gameObject);
		var off = B.Obj("Shutdown", pos: new Vector3(66.5f, 1.2f, 60), tag: "Interact");
		off.Box(new Vector3(0.3f, 0.3f, 0.1f)); EnMats(off, "fieldswitch", 6); EnSound(off, "fielddown");
		off.Add<ButtonDoor>(d => d.door = field); off.Add<Life>();
		field.Add<Life>(f => f.hitObject = off.transform);

		var shaft = B.Obj("VentShaft", pos: new Vector3(68, 0, 60));
		var cover = B.Obj("VentCover", shaft.transform, new Vector3(0, 0.05f, 0));
		cover.Box(new Vector3(0.8f, 0.1f, 0.8f)); cover.Add<MeshRenderer>(); cover.Add<Rigidbody>();
		EnSound(cover, "ventcoverpop");
		cover.Add<DestructMe>(d => { d.destruct = true; d.fade = true; d.delay = 1; d.enabled = false; });
		cover.Add<Life>();
		EnMark("VentCoverMark", cover);

		var proj = Prop("MProjector", 5, new Vector3(0.4f, 0.3f, 0.4f));
		EnMats(proj, "projector", 4);
		var beam = B.Obj("ProjectorBeam", proj.transform); beam.Add<Light>(); B.Obj("BeamDust", beam.transform);
		B.Obj("ProjectorBulb", proj.transform).Add<Light>();
		proj.Add<Life>();
		EnMats(B.Obj("ProjectScreen", pos: new Vector3(71, 2, 63)), "projectscreen", 1).sharedMaterial.mainTexture = B.Tex("slides");

		var crt = Prop("CRT", 6, new Vector3(0.5f, 0.4f, 0.4f));
		EnMats(crt, "crt", 1); EnSound(crt, "crthum", true, true, 5);
		var screen = B.Obj("CRTScreen", crt.transform, new Vector3(0, 0, -0.2f));
		var picture = B.Obj("CRTImage", screen.transform); picture.Add<MeshRenderer>();
		B.Obj("CRTGlow", crt.transform, new Vector3(0, 0, -0.5f)).Add<Light>();
		crt.Add<RandomOffset>(r => r.noiseMat = B.Mat("crtnoise"));
		crt.Add<ButtonDoor>(d => d.door = picture);
		crt.Add<Life>();

		var lamp = Prop("Lamp", 7, new Vector3(0.3f, 0.5f, 0.3f));
		B.Obj("LampLight", lamp.transform, new Vector3(0, 0.3f, 0)).Add<Light>();
		lamp.Add<Life>();

		var box = Prop("PowerBox", 8, new Vector3(0.6f, 0.8f, 0.3f));
		box.Add<Life>(f => { f.hitFX = EnFx("PowerSparks", null); f.spill = EnFx("PowerBlast", "explosion"); f.resetPos = box.transform; });
	}

	// The hallucinations as the play time passes, the singing sphere, and what they switch.
	static HallucinateEffects EnHallucinations(Ship s, GameObject white) {
		var cams = GameObject.FindGameObjectsWithTag("TerminalCameras");
		foreach (var c in cams) if (!c.GetComponent<GlitchEffect>()) c.Add<GlitchEffect>(g => g.enabled = false);
		var rain = B.Obj("Rain", pos: new Vector3(-80, 3, 62));
		rain.Add<ParticleSystem>(); EnSound(rain, "rain", true, true, 10);
		rain.SetActive(false);
		var door = B.Obj("CrazyDoor", pos: new Vector3(-85, 1.5f, 62));
		door.Box(new Vector3(1.5f, 3, 0.2f));
		door.SetActive(false);
		var lucy = B.Obj("LucyMask", pos: new Vector3(-85, 1.5f, 70)).Add<MeshRenderer>();
		var h = B.Obj("Hallucinate", s.game.transform).Add<HallucinateEffects>(e => {
			e.min = 20; e.mid = 40; e.max = 60;
			e.purpleGrade = B.Tex("purplegrade"); e.invert = B.Tex("invertgrade");
			e.rain = rain; e.door = door; e.debris = B.Obj("CrazyDebris", pos: new Vector3(-85, 0.5f, 66));
			e.dust = B.Obj("Dust", s.cam.transform).Add<ParticleSystem>();
			e.crazyWhite = white;
			e.cameras2 = cams.Select(c => c.GetComponent<Camera>()).ToArray();
			e.lotus = B.Obj("Lotus", pos: new Vector3(-75, 1, 70)); e.polaroids = B.Obj("Polaroids", pos: new Vector3(-75, 1, 62));
			e.bridgeHallucinate = B.Obj("BridgeHallucinate", pos: new Vector3(-75, 1, 66));
			e.playerLife = s.life; e.lucymask = lucy;
		});
		var sphere = B.Obj("SingSphere", pos: new Vector3(-80, 1.5f, 65));
		sphere.Add<SphereCollider>();
		var echo = EnSound(B.Obj("SingEcho", sphere.transform), "artefactsing", loop: true, length: 8);
		sphere.Add<SphereSing>(g => {
			g.sounds = new[] { EnSound(sphere, "sing", loop: true, length: 8) }; g.player = s.player.transform; g.playerLife = s.life;
			g.artfact = echo; g.fish = s.cam.GetComponent<Fisheye>(); g.hfx = h;
		});
		return h;
	}
}
