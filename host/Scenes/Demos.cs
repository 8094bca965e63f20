// The assets' demo scenes. "Main (C#)", the input asset's demo: a boss flies in from behind the camera and, once
// in view, fires volleys of homing rockets at the player's plane; a rocket that reaches it explodes; a click on
// the restart text reloads the scene. The bloom demo: the camera orbits the main cube and glowing cubes pulse.
using UnityEngine;

public static partial class Scenes {
	static partial void InputDemo() {
		var cam = B.Obj("Main Camera", pos: new Vector3(0, 10, -10), tag: "MainCamera");
		cam.transform.LookAt(Vector3.zero);
		cam.Add<Camera>(); cam.Add<AudioListener>();
		B.Obj("Setup").Add<cInputDemoSetup>();
		B.Obj("Planes").Add<cInputDemoPlanes>();

		var player = B.Obj("Player", tag: "Player");
		player.Box(new Vector3(2, 1, 2));

		var explosion = B.Prefab("Explosion");
		explosion.Add<cInputDemoDestroy>();
		var rocket = B.Prefab("Rocket");
		rocket.Add<SphereCollider>(c => c.isTrigger = true);
		rocket.Add<Rigidbody>(r => { r.isKinematic = true; r.useGravity = false; });
		rocket.Add<cInputDemoRocket>(r => r.explosionPrefab = explosion);

		var boss = B.Obj("Boss", pos: new Vector3(0, 0, -40));
		boss.Add<MeshRenderer>();
		boss.Add<cInputDemoBoss>(b => { b.bulletPrefab = rocket; b.playerTransform = player.transform; });

		var restart = B.Obj("Restart", pos: new Vector3(6, 0, 0));
		restart.Add<TextMesh>(t => t.text = "Restart");
		restart.Box(new Vector3(4, 1, 1));
		var resetText = B.Text("ResetText", "Reset", 0.5f, 0.5f);
		restart.Add<cInputDemoRestart>(r => r.resetText = resetText);
	}

	static partial void BloomDemo() {
		B.Obj("MainCube").Add<SENBDLMainCube>();
		var cam = B.Obj("Main Camera", tag: "MainCamera");
		cam.Add<Camera>(); cam.Add<AudioListener>();
		cam.Add<SENBDLCameraAnimation>();
		for (int i = 0; i < 3; i++) {
			var cube = B.Obj("GlowCube" + i, pos: Quaternion.Euler(0, i * 120, 0) * new Vector3(0, 0, 5));
			cube.Add<MeshRenderer>(r => r.sharedMaterials = new[] { B.Mat("glow") });
			cube.Add<Light>();
			cube.Add<SENBDLGlowingOrbitingCube>();
		}
	}
}
