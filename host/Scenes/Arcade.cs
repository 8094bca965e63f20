// The cabinet game alone (Arcade by night, ArcadeDay by day): it starts at once with the difficulty of the
// PlayerPrefs, and Escape ends it. ArcadeCabinet builds the game itself, for these scenes and for the ship's cabinet.
using UnityEngine;

public static partial class Scenes {
	static partial void Arcade() { ArcadeAlone("Arcade", true); }
	static partial void ArcadeDay() { ArcadeAlone("ArcadeDay", false); }

	static void ArcadeAlone(string scene, bool night) {
		var game = B.Obj("_Game");
		var end = B.Obj("EndText");
		ArcadeMenuItem("Play Again", scene, 0.45f, end.transform);
		ArcadeMenuItem("Back", "ArcadeSelection", 0.35f, end.transform);
		end.SetActive(false);
		var arcade = ArcadeCabinet(game, Vector3.zero, Vector3.zero, true);
		arcade.isNight = night;
		arcade.endText = end;
	}

	static Menu ArcadeMenuItem(string text, string level, float y, Transform parent = null) {
		var t = B.Text(text, text, 0.5f, y, parent, 32);
		t.anchor = TextAnchor.MiddleCenter;
		return t.gameObject.Add<Menu>(m => { m.level = level; m.speed = 0.5f; });
	}

	// The cabinet (its sound, stick, buttons and the initials' input) at `at`, and its game: the man with his camera,
	// gun and crown, the screen's texts before his camera, the forest floor at `world`, the tree, zombie, king and
	// muzzle flash prefabs, and Arcade on `game` (the object named "_Game"; an Arcade it has already is used).
	// `alone`: the cabinet game's own scene, whose main camera is the man's. In the ship the player's camera is the
	// main one and the cabinet is looked at: it gets a collider and the "Interact" tag, and the ship adds its
	// ButtonDoor (otherClip, the coin's sound).
	static Arcade ArcadeCabinet(GameObject game, Vector3 at, Vector3 world, bool alone) {
		var cabinet = B.Obj("ArcadeCabinet", pos: at, tag: alone ? null : "Interact");
		cabinet.Add<AudioSource>(a => { a.clip = B.Clip("arcade_shot", 0.3f); a.playOnAwake = false; });
		if (!alone) cabinet.Box(new Vector3(1, 2, 1));
		foreach (var part in new[] { "Joystick", "LeftButt", "RightButt" }) B.Obj(part, cabinet.transform);
		var letters = new string[26];
		for (int i = 0; i < 26; i++) letters[i] = ((char)('A' + i)).ToString();
		cabinet.Add<ArcadeInput>(a => { a.alphaBet = letters; a.letter = new[] { "A", "A" }; a.poz = new[] { new Vector3(-0.1f, -0.3f, 0), new Vector3(0.1f, -0.3f, 0) }; });

		B.Obj("_ForestFloor", pos: world + new Vector3(0, -1.5f, 0)).Box(new Vector3(300, 1, 300));
		B.Obj("ArcadeCrosshair", pos: world).Add<MeshRenderer>();
		var man = B.Obj("Man", pos: world);
		man.Add<CharacterController>();
		man.Add<AudioSource>(a => { a.clip = B.Clip("footsteps", 0.5f); a.loop = true; });
		man.Add<Animation>(a => a.clips = new[] { new AnimationClip("Idle", 2), new AnimationClip("Walk", 1), new AnimationClip("Shoot", 0.3f), new AnimationClip("IdleZoom", 2) });
		man.Add<TriggerHandler>();
		B.Obj("ManLight", man.transform, new Vector3(0, 2, 0)).Add<Light>();
		B.Obj("AimLine", man.transform).Add<LineRenderer>(l => l.enabled = false);
		B.Obj("ManCrown", man.transform, new Vector3(0, 1.2f, 0)).Add<MeshRenderer>();
		B.Obj("ShotPoint", man.transform, new Vector3(0.3f, 0.5f, 0.6f));
		var cam = B.Obj("_ManCamera", man.transform, new Vector3(0, 3, -6), alone ? "MainCamera" : null);
		cam.transform.localRotation = Quaternion.Euler(15, 0, 0);
		cam.Add<Camera>(c => c.fieldOfView = 60);
		if (alone) cam.Add<AudioListener>();
		cam.Add<GlobalFog>(f => f.globalFogColor = new Color(0.5f, 0.7f, 1f));
		TextMesh Display(string name, float y) =>
			B.Obj(name, cam.transform, new Vector3(0, y, 4), layer: 22).Add<TextMesh>(m => m.anchor = TextAnchor.MiddleCenter);
		Display("GameOver", 0.5f).gameObject.Add<FadeBounce>(f => { f.isTextMesh = true; f.cabinet = cabinet.transform; });
		Display("YourScore", 0.2f);
		Display("YourName", -0.3f);
		Display("ArcadeStatus", 1.2f);
		Display("DisplayInput", 0);
		B.Obj("BlinkUnder", cam.transform, new Vector3(-0.1f, -0.3f, 4), layer: 22);

		var tree = B.Prefab("Tree");
		tree.Add<MeshRenderer>();
		tree.Add<BoxCollider>(c => { c.size = new Vector3(1, 4, 1); c.center = new Vector3(0, 1, 0); });
		var flash = B.Prefab("MuzzleFlash");
		flash.Add<Light>();
		var groans = new[] { B.Clip("groan1", 2), B.Clip("groan2", 2) };
		GameObject Zombie(string name, bool king) {
			var z = B.Prefab(name);
			z.Add<BoxCollider>(c => { c.size = new Vector3(1, 2, 1); c.isTrigger = true; });
			z.Add<Animation>(a => a.clip = new AnimationClip("Walk", 1) { wrapMode = WrapMode.Loop });
			z.Add<Zambie>(s => { s.clips = groans; s.isKing = king; });
			// the parts it breaks into; none reaches the floor, so each falls onto it
			B.Obj("Head", z.transform, new Vector3(0, 1, 0)).Add<MeshRenderer>(r => r.sharedMaterials = new[] { B.Mat("zombie_skin"), B.Mat("zombie_eyes") });
			B.Obj("Body", z.transform, new Vector3(0, 0.3f, 0)).Add<MeshRenderer>();
			B.Obj("LeftArm", z.transform, new Vector3(-0.6f, 0.3f, 0)).Add<MeshRenderer>();
			B.Obj("RightArm", z.transform, new Vector3(0.6f, 0.3f, 0)).Add<MeshRenderer>();
			B.Obj("Legs", z.transform, new Vector3(0, -0.4f, 0)).Add<MeshRenderer>();
			if (king) {
				B.Obj("Crown", z.transform, new Vector3(0, 1.7f, 0)).Add<MeshRenderer>();
				B.Obj("Cape", z.transform, new Vector3(0, 0.3f, -0.6f)).Add<MeshRenderer>();
			}
			return z;
		}

		var arcade = game.GetComponent<Arcade>() ?? game.Add<Arcade>();
		arcade.treePrefab = tree; arcade.treeCount = 20; arcade.treeRadius = 60;
		arcade.zambiePrefab = Zombie("Zambie", false); arcade.zambieKing = Zombie("ZambieKing", true);
		arcade.zambieCount = 0; arcade.zambieRadius = 30;
		arcade.muzzleFlashPrefab = flash;
		arcade.deathSound = B.Clip("zombie_death"); arcade.deadScream = B.Clip("dead_scream", 2);
		arcade.pressStart = "PRESS START"; arcade.hiScore = "GAME OVER"; arcade.hiScore2 = "THANKS FOR PLAYING";
		arcade.highscoretable = "BEST TIMESNEWLINEJD ---- 4:10NEWLINEAK ---- 5:42";
		return arcade;
	}
}
