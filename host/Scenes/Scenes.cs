// The scenes that the code loads, each built as plainly as its scripts allow.
using StandIn;
using UnityEngine;

public static partial class Scenes {
	public static void Register() {
		World.Scenes.Clear();
		World.AddScene("Intro", Intro);
		World.AddScene("LoadSubway", () => Loading("LoadSubway", "Subway"));
		World.AddScene("LoadIntro", () => Loading("LoadIntro", "Intro"));
	}

	// Turns a first-person camera, where the scene has one; false leaves it to the host.
	public static bool Aim(Camera cam, float yaw, float pitch) => false;

	// A loading scene: the eyes close, then the next level loads.
	static void Loading(string name, string next) {
		var cam = B.Obj("Main Camera", tag: "MainCamera");
		cam.Add<Camera>(); cam.Add<AudioListener>();
		B.Obj("Loading").Add<EyeClose>(e => {
			e.face = B.Tex("black"); e.currentLevel = name; e.levelToLoad = next; e.wantToLoad = true; e.stop = false; e.colorDegen = 0.02f;
		});
	}
}
