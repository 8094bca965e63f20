// The scenes that the code loads, each built as plainly as its scripts allow.
using StandIn;
using UnityEngine;

public static partial class Scenes {
	public static void Register() {
		World.Scenes.Clear();
		World.AddScene("Intro", Intro);
		World.AddScene("LoadSubway", () => Loading("LoadSubway", "Subway"));
		World.AddScene("LoadIntro", () => Loading("LoadIntro", "Intro"));
		World.AddScene("Subway", () => Subway());
		World.AddScene("Controls", () => Controls());
		World.AddScene("Arcade", () => Arcade());
		World.AddScene("ArcadeDay", () => ArcadeDay());
		World.AddScene("ArcadeSelection", () => ArcadeSelection());
		World.AddScene("FlappyBot", () => FlappyBot());
		World.AddScene("Shooter", () => Shooter());
		World.AddScene("EarthEnd", () => EarthEnd());
		World.AddScene("StarEnd", () => StarEnd());
		World.AddScene("CreditsEnd", () => CreditsEnd());
		World.AddScene("ThirdDoor", () => ThirdDoor());
		World.AddScene("Main (C#)", () => InputDemo());
		World.AddScene("BloomDemo", () => BloomDemo());
	}

	// Each builder is written in its own file; a scene not yet written is empty.
	static partial void Subway();
	static partial void Controls();
	static partial void Arcade();
	static partial void ArcadeDay();
	static partial void ArcadeSelection();
	static partial void FlappyBot();
	static partial void Shooter();
	static partial void EarthEnd();
	static partial void StarEnd();
	static partial void CreditsEnd();
	static partial void ThirdDoor();
	static partial void InputDemo();
	static partial void BloomDemo();

	// Turns a first-person camera, where the scene has one; false leaves it to the host.
	public static bool Aim(Camera cam, float yaw, float pitch) {
		var fps = cam.GetComponent<vp_FPSCamera>();
		if (fps) fps.SetAngle(yaw, pitch);
		return fps;
	}

	// The game's Steam object: SteamManager (an internal class of the game) reads SteamHelper's wantSteam
	// and keeps itself across loads.
	public static void SteamObject() {
		var steam = B.Obj("SteamManager");
		steam.Add<SteamHelper>(h => h.wantSteam = true);
		steam.AddComponent("SteamManager");
	}

	// A loading scene: the eyes close, then the next level loads.
	static void Loading(string name, string next) {
		var cam = B.Obj("Main Camera", tag: "MainCamera");
		cam.Add<Camera>(); cam.Add<AudioListener>();
		B.Obj("Loading").Add<EyeClose>(e => {
			e.face = B.Tex("black"); e.currentLevel = name; e.levelToLoad = next; e.wantToLoad = true; e.stop = false; e.colorDegen = 0.02f;
		});
	}
}
