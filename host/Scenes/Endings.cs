// The ending scenes: Earth and the star play their ending to its sound (PopOnTime), then load the credits
// additively; TheEnd returns to the title on Escape/Return/Pause after 25 s. The third door leaves the
// player flying.
using UnityEngine;

public static partial class Scenes {
	static Camera EndCamera(Color background) {
		var cam = B.Obj("Main Camera", pos: new Vector3(0, 1, 0), tag: "MainCamera");
		cam.Add<AudioListener>();
		return cam.Add<Camera>(c => c.backgroundColor = background);
	}

	// The ending's sound: PopOnTime follows it and loads the credits when it ends.
	static AudioSource EndSequence(string clip, float length, System.Action<PopOnTime> pop) {
		var g = B.Obj("EndSequence");
		var a = g.Add<AudioSource>(s => s.clip = B.Clip(clip, length));
		g.Add(pop);
		return a;
	}

	static partial void EarthEnd() {
		EndCamera(Color.black);
		var sound = EndSequence("earthending", 30, p => { p.wantedTime = 20; p.goDark = true; p.changeSkyColor = true; });
		B.Obj("TheEnd").Add<TheEnd>(t => t.theAudio = sound);
	}

	static partial void StarEnd() {
		EndCamera(Color.white);
		var white = B.Obj("White", pos: new Vector3(0, 1, 30), layer: 2);
		white.Add<MeshRenderer>(r => r.sharedMaterials = new[] { B.Mat("white") });
		var sound = EndSequence("starending", 70, null);
		B.Obj("TheEnd").Add<TheEnd>(t => { t.star = true; t.staraudiotime = 63; t.white = white; t.theAudio = sound; });
	}

	static partial void CreditsEnd() {
		B.Text("Credits", "CREDITS", 0.5f, 0.5f).anchor = TextAnchor.MiddleCenter;
	}

	static partial void ThirdDoor() {
		var player = B.Obj("Player");
		var cam = B.Obj("Main Camera", tag: "MainCamera");
		cam.Add<Camera>(c => c.enabled = false);
		cam.Add<AudioListener>(l => l.enabled = false);
		cam.Add<FlyCamera>(f => f.player = player);
		B.Obj("WhiteOpen").Add<EyeOpen>(e => { e.face = B.Tex("white"); e.colorDegen = 0.005f; });
	}
}
