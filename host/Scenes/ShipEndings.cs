// The ship's endings (x 50..90, z 10..45): the med bed that sends the player home (its eye-close loads the
// ending), the third door, the artefact that ends black mode (with the radio and mask of black mode), the
// screenshot key and the debug fly camera.
using UnityEngine;

public static partial class Scenes {
	static partial void ShipEndings(Ship s) {
		// the med bed: tagged Interact by CheckCanGo once Go is pressed and the coolant is in
		var bed = B.Obj("MedBed", pos: new Vector3(60, 0.5f, 20));
		bed.Box(new Vector3(2, 1, 1)); bed.Add<MeshRenderer>(); bed.Add<CheckCanGo>();
		var lying = B.Obj("BedPosition", pos: new Vector3(60, 1.2f, 20));
		lying.transform.rotation = Quaternion.Euler(-80, 90, 0);
		var part = B.Obj("BedParticles", lying.transform).Add<ParticleEmitter>(p => p.emit = false);
		B.Obj("BedEyeClose", part.transform).Add<EyeClose>(e => {
			e.face = B.Tex("black"); e.currentLevel = "Subway"; e.wantToLoad = true; e.stop = false; e.enabled = false;
		});
		var locker = B.Obj("MedLocker", pos: new Vector3(60, 1.5f, 20.6f));
		locker.Box(new Vector3(2, 0.1f, 1));
		s.action.medLocker = locker.Add<MoveRotateScale>(m => m.toRot = new Vector3(-100, 0, 0));
		var music = B.Prefab("EndMusicEarth");
		music.Add<AudioSource>(a => a.clip = B.Clip("earthmusic", 90));
		music.Add<EndMusic>();
		s.action.EndMusicEarth = music;
		// the pod's status, which the coolant and Go update (made here unless the ship's systems made it)
		if (!s.action.MedPodStatus) s.action.MedPodStatus = B.Obj("MedPodStatus", pos: new Vector3(60, 2.2f, 21))
			.Add<TextMesh>(t => t.text = "Cryo-chamber B: <color=red>ERROR</color>\nCOOLANT EMPTY").gameObject;

		// the coolant, unless the ship's systems made it: the spare canister (CannisterRight) goes into the
		// pod's slot (LeftCannister)
		if (!s.action.leftCannister) {
			TextMesh Warn(string name, string text, float z, bool on) {
				var t = B.Obj(name, pos: new Vector3(64, 2, z)).Add<TextMesh>(m => m.text = text);
				t.gameObject.Add<MeshRenderer>(r => r.enabled = on);
				return t;
			}
			B.Obj("RightCanisterProp", pos: new Vector3(64, 1, 16)).Add<MeshRenderer>();
			B.Obj("CannisterRight", pos: new Vector3(64, 1, 16), tag: "Interact").Box(new Vector3(0.3f, 0.5f, 0.3f));
			s.action.WarnText = Warn("WarnText", "SPARE COOLANT", 16, true).gameObject;
			s.action.WarnText2 = Warn("WarnText2", "SPARE COOLANT: TAKEN", 16, false).gameObject;
			s.action.leftCannister = B.Obj("LeftCannister", pos: new Vector3(62, 1, 20));
			s.action.leftCannister.Box(new Vector3(0.3f, 0.5f, 0.3f));
			s.action.leftCannister.Add<MeshRenderer>(r => r.enabled = false);
			s.action.WarnText4 = Warn("WarnText4", "COOLANT EMPTY", 20, true).gameObject;
			s.action.WarnText3 = Warn("WarnText3", "COOLANT OK", 20, false).gameObject;
		}

		// the star ending at the terminal: the eyes close when Go is pressed with the star's coordinates
		var console = s.game.GetComponent<ComputerConsole>();
		if (console && !console.endEye) {
			var eye = B.Obj("EndEye");
			eye.Add<EyeClose>(e => { e.face = B.Tex("black"); e.currentLevel = "Subway"; e.levelToLoad = "StarEnd"; e.wantToLoad = true; e.stop = false; e.colorDegen = 0.005f; });
			eye.SetActive(false);
			console.endEye = eye;
		}

		// the third door
		B.Obj("ThirdDoor", pos: new Vector3(80, 1.5f, 30), tag: "Interact").Box(new Vector3(1.5f, 3, 0.2f));

		// black mode: the artefact shows, the radio plays and the mask is on; the artefact ends it and puts
		// the player at the black-mode exit
		var white = B.Prefab("WhiteOpen");
		white.Add<EyeOpen>(e => { e.face = B.Tex("white"); e.colorDegen = 0.005f; });
		var mask = B.Obj("BlackMask", s.gui.transform, new Vector3(0.5f, 0.5f, 0));
		mask.Add<GUITexture>(g => g.texture = B.Tex("blackmask"));
		mask.SetActive(false);
		var art = B.Obj("Artfact", pos: new Vector3(70, 1, 40), tag: "Interact");
		art.Box(new Vector3(0.5f, 0.5f, 0.5f)).enabled = false;
		art.Add<MeshRenderer>(r => r.enabled = false);
		art.Add<AudioSource>(a => a.playOnAwake = false);
		art.Add<RadioThing>(r => { r.playerLife = s.life; r.white = white; r.mask = mask; });
		var radio = B.Obj("BlackRadio", pos: new Vector3(72, 1, 40));
		radio.Add<AudioSource>(a => { a.clip = B.Clip("blackradio", 190); });
		radio.Add<RadioThing>(r => { r.playerLife = s.life; r.white = white; r.mask = mask; r.enabled = false; });
		radio.SetActive(false);
		B.Obj("BlackExit", pos: new Vector3(-144.5755f, 19.2625f, 64.24923f)).Box(new Vector3(6, 1, 6));
		s.life.radio = radio; s.life.mask = mask;
		if (!s.life.radioThing) s.life.radioThing = radio.GetComponent<RadioThing>();
		if (!s.life.sav) s.life.sav = s.save;
		if (!s.player.GetComponent<NavMeshObstacle>()) s.player.Add<NavMeshObstacle>();

		// screenshots and the debug keys: the fly camera; Shift+Q turns off the cameras' GUI layers and mutes
		// the playing radio (made here unless the props have one)
		B.Obj("Screenshots").Add<TakeScreenshot>();
		foreach (var c in new[] { s.cam, s.weaponCam }) if (!c.GetComponent<GUILayer>()) c.Add<GUILayer>();
		if (!GameObject.Find("Radio3")) {
			var radio3 = B.Obj("Radio3", pos: new Vector3(85, 1, 15), tag: "Interact");
			radio3.Box(new Vector3(0.4f, 0.25f, 0.2f));
			radio3.Add<AudioSource>(a => { a.clip = B.Clip("radio3song", 30); a.loop = true; });
		}
		var fly = B.Obj("FlyCamera", tag: "MainCamera");
		fly.Add<Camera>(c => c.enabled = false);
		fly.Add<AudioListener>(l => l.enabled = false);
		fly.Add<FlyCamera>(f => f.player = s.player);
	}
}
