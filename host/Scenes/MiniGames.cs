// The arcade's other games. ArcadeSelection, which the Konami code loads: menu items for the cabinet game (by night
// and by day) and, shown by the code's key, the two mini-games. FlappyBot: the first key starts it, keys flap the
// bot through the gaps of the obstacles. Shooter: the ship flies and fires at the enemies flying along their paths.
using UnityEngine;

public static partial class Scenes {
	static partial void ArcadeSelection() {
		ArcadeMenuItem("Zombies", "Arcade", 0.7f);
		ArcadeMenuItem("Zombies by Day", "ArcadeDay", 0.6f);
		ArcadeMenuItem("FlappyBot", "FlappyBot", 0.5f).gameObject.Add<KonamiDisable>();
		ArcadeMenuItem("Shooter", "Shooter", 0.4f).gameObject.Add<KonamiDisable>();
		ArcadeMenuItem("Back", "Intro", 0.25f);
	}

	// The end of a mini-game: its text, how to play again, and the way back to the selection.
	static GameObject MiniGameEnd(string name, out GUIText dead) {
		var end = B.Obj(name);
		dead = B.Text("DeadText", "", 0.5f, 0.6f, end.transform, 48);
		dead.anchor = TextAnchor.MiddleCenter;
		B.Text("Restart", "Press Jump to play again", 0.5f, 0.45f, end.transform).anchor = TextAnchor.MiddleCenter;
		ArcadeMenuItem("Back", "ArcadeSelection", 0.3f, end.transform);
		return end;
	}

	static partial void FlappyBot() {
		var cam = B.Obj("Main Camera", pos: new Vector3(0, 0, -50), tag: "MainCamera");
		cam.Add<Camera>(); cam.Add<AudioListener>();
		var tap = B.Text("TapText", "Press any key to fly", 0.5f, 0.6f);
		tap.anchor = TextAnchor.MiddleCenter;
		var score = B.Text("Score", "", 0.05f, 0.95f);
		var best = B.Text("Best", "", 0.05f, 0.9f);
		var end = MiniGameEnd("EndText", out GUIText dead);
		// the scenery scrolls by while the bot flies
		var scenery = B.Obj("Scenery", pos: new Vector3(0, -40, 10));
		scenery.Add<MeshRenderer>();
		var move = scenery.Add<MoveRotateScale>(m => { m.move = true; m.toPos = new Vector3(-100000, -40, 10); m.speed = 25; m.enabled = false; });

		// an obstacle: two pipes that kill, the gap between them scores
		var thing = B.Prefab("Obstacle");
		thing.transform.position = new Vector3(60, 0, 0);
		thing.Add<Rigidbody>(r => r.useGravity = false);
		foreach (float y in new[] { 22f, -22f }) {
			var pipe = B.Obj("Kill", thing.transform, new Vector3(0, y, 0));
			pipe.Add<MeshRenderer>();
			pipe.Box(new Vector3(4, 30, 4), true);
		}
		var point = B.Obj("Point", thing.transform);
		point.Box(new Vector3(1, 14, 4), true);
		point.Add<AudioSource>(a => { a.clip = B.Clip("point", 0.5f); a.playOnAwake = false; });

		var bot = B.Obj("FlappyBot");
		bot.Add<Rigidbody>(r => r.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation);
		bot.Add<SphereCollider>();
		bot.Add<AudioSource>(a => { a.clip = B.Clip("flap", 0.2f); a.playOnAwake = false; });
		B.Obj("Body", bot.transform).Add<MeshRenderer>();
		var rotor = B.Obj("Rotor", bot.transform, new Vector3(0, 0.6f, 0));
		rotor.Add<MeshRenderer>();
		rotor.Add<RotateIt>(r => r.enabled = false);
		var center = B.Obj("Center", bot.transform);
		var explosion = B.Prefab("Explosion");
		explosion.Add<MeshRenderer>();
		bot.Add<FlappyBot>(f => {
			f.jumpForce = 1500; f.endText = end; f.scoreText = score; f.bestText = best; f.move = move; f.tapText = tap.gameObject;
			f.deadText = dead; f.explosion = explosion; f.center = center.transform; f.thing = thing;
		});
	}

	static partial void Shooter() {
		var cam = B.Obj("XanadiusCamera", tag: "MainCamera");
		cam.Add<Camera>(); cam.Add<AudioListener>();
		var score = B.Text("Score", "", 0.05f, 0.95f);
		var best = B.Text("Best", "", 0.05f, 0.9f);
		var end = MiniGameEnd("EndMenu", out GUIText dead);
		var explosion = B.Prefab("Explosion");
		explosion.Add<MeshRenderer>();
		GameObject Bullet(string name, string me, float force) {
			var b = B.Prefab(name);
			b.Add<MeshRenderer>();
			b.Add<SphereCollider>(c => c.isTrigger = true);
			b.Add<Rigidbody>(r => r.useGravity = false);
			b.Add<XanBullet>(x => { x.me = me; x.force = force; });
			return b;
		}
		var enemyBullet = Bullet("EnemyBullet", "XanEnemy", -3000);

		var ship = B.Obj("PlayerShip", pos: new Vector3(-60, 0, 100), tag: "Player");
		ship.Add<MeshRenderer>();
		ship.Box(new Vector3(8, 4, 2));
		ship.Add<Rigidbody>(r => { r.isKinematic = true; r.useGravity = false; });
		ship.Add<AudioSource>(a => { a.clip = B.Clip("ship_engine", 5); a.loop = true; });
		foreach (var part in new[] { "Dome", "Astronaut", "Ship_Exterior" }) B.Obj(part, ship.transform).Add<MeshRenderer>();
		B.Obj("Center", ship.transform);
		var shotPoint = B.Obj("ShotPoint", ship.transform, new Vector3(5, 0, 0));
		ship.Add<Xanadius>(x => {
			x.cam = cam.GetComponent<Camera>(); x.shotPoint = shotPoint.transform; x.shipBullet = Bullet("ShipBullet", "PlayerShip", 6000);
			x.score = score; x.best = best; x.deadText = dead; x.endMenu = end; x.explosion = explosion; x.shotRate = 0.25f;
		});

		// the enemies fly in from the right along their paths; one killed may bring another (the prefab)
		void Enemy(GameObject e, GameObject prefab) {
			e.Add<MeshRenderer>();
			e.Box(new Vector3(6, 4, 2), true);
			B.Obj("Center", e.transform);
			e.Add<XanEnemy>(x => { x.explosion = explosion; x.shipBullet = enemyBullet; x.enemy = prefab ?? e; x.pth = new Vector3[4]; });
		}
		var enemy = B.Prefab("XanEnemy");
		Enemy(enemy, null);
		var enemies = new GameObject[3];
		for (int i = 0; i < enemies.Length; i++) Enemy(enemies[i] = B.Obj("XanEnemy"), enemy);
		B.Obj("XanSpawner").Add<XanSpawner>(s => s.enemies = enemies);
	}
}
