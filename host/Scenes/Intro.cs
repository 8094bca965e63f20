// The title scene: the camera turns from the star to the title, the title text and the menu fade in.
// The menu (tag "Finish", a Menu each) starts the game, opens the options menu (a prefab), quits, and,
// once the Konami code has been entered, opens the arcade selection.
using UnityEngine;

public static partial class Scenes {
	// The options menu's items, named after their handler (myType), bottom row first; ResChange and
	// FullScreen keep no PlayerPrefs key (the screen keeps them).
	static readonly string[] OptionsItems = {
		"Gender", "Crouch", "ITooltips", "Alog", "ChangeAA", "ChangeFilm", "ChangeBlur", "ChangeSSAO", "ChangeDepthField",
		"ChangeLights", "ChangeBloom", "SubLang", "Crosshair", "ChangeKey", "SoundVol", "MouseSensY", "MouseSens", "InvertY",
		"ChangeDiff", "FOV", "ChangeQuality", "ChangeVsync", "FullScreen", "ApplyRes", "ResChange", "ViewControls" };

	static void Intro() {
		SteamObject();
		var title = B.Obj("Title", pos: new Vector3(0, 2, -40));
		var introText = B.Text("IntroText", "T I T L E", 0.5f, 0.75f, fontSize: 48);
		introText.anchor = TextAnchor.MiddleCenter;
		introText.gameObject.Add<AspectCorrectText>(a => a.speed = 2f);
		introText.gameObject.SetActive(false);

		var star = B.Obj("Star", pos: new Vector3(0, 0, 60));
		star.Add<IntroStar>();
		var cloud = B.Obj("Clouds").Add<MeshRenderer>(r => r.sharedMaterials = new[] { B.Mat("clouds") });
		cloud.sharedMaterial.SetColor("_TintColor", new Color(1, 1, 1, 0.2f));

		GameObject options = OptionsMenuPrefab();
		GameObject Item(string name, string text, float y, System.Action<Menu> action) {
			var g = B.Text(name, text, 0.1f, y).gameObject;
			g.tag = "Finish";
			g.Add<Menu>(m => { m.speed = 2f; m.waitTime = 6f; action(m); });
			return g;
		}
		var newGame = Item("NewGame", "New Game", 0.5f, m => m.level = "LoadSubway");
		var openOptions = Item("Options", "Options", 0.45f, m => m.openMenu = options);
		var quit = Item("Quit", "Quit", 0.4f, m => m.quit = true);
		// Shown once the code has been entered (KonamiCode = 2); its Awake runs before the Menu's.
		var arcade = B.Text("Arcade", "Arcade", 0.1f, 0.35f).gameObject;
		arcade.tag = "Finish";
		arcade.Add<KonamiDisable>(k => k.enabledOnCode = true);
		arcade.Add<Menu>(m => { m.speed = 2f; m.waitTime = 6f; m.level = "ArcadeSelection"; });

		var controllerMenu = B.Obj("ControllerMenu").Add<ControllerMenu>(c => c.items = new[] { newGame, openOptions, quit, arcade });
		B.Obj("ControllerCheck").Add<ControllerCheck>();
		B.Obj("KonamiCode").Add<KonamiCode>();

		var cam = B.Obj("Main Camera", pos: new Vector3(0, 1, 0), tag: "MainCamera");
		cam.transform.rotation = Quaternion.LookRotation(Vector3.forward);
		cam.Add<Camera>(); cam.Add<AudioListener>();
		cam.Add<Intro>(i => { i.targetPosition = title.transform; i.introText = introText.gameObject; i.cMenu = controllerMenu; i.speed = 0.6f; i.targetAngle = 10f; });

		B.Obj("IntroScene").Add<IntroScriptage>(s => {
			s.mAmbient = new Color(0.1f, 0.1f, 0.15f);
			s.star = star; s.starRevealZ = 1f; s.starRevealCamT = cam.transform;
			s.introCamScript = cam.GetComponent<Intro>();
			s.cloudMR = cloud; s.cloudFlicker = AnimationCurve.Linear(0, 0, 10, 1); s.cameraSpeedCurve = AnimationCurve.Linear(0, 1, 1, 1);
		});
		B.Obj("IntroEyeOpen").Add<EyeOpen>(e => { e.face = B.Tex("black"); e.colorDegen = 0.005f; });
	}

	// The options menu: one OptionsMenu item a row (its handler sets the label), and a Back item that closes it.
	static GameObject OptionsMenuPrefab() {
		var root = B.Prefab("OptionsMenu");
		root.transform.position = new Vector3(0.6f, 0.05f, 0);
		var back = B.Text("OptionsBack", "Back", 0, 0, root.transform);
		back.transform.localPosition = new Vector3(0, -0.01f, 0);
		var backMenu = back.gameObject.Add<Menu>(m => { m.speed = 0.1f; m.close = root; });
		var items = new OptionsMenu[OptionsItems.Length];
		for (int i = 0; i < items.Length; i++) {
			string type = OptionsItems[i];
			var text = B.Text(type, type == "ApplyRes" ? "Apply Resolution" : type == "ViewControls" ? "Controls" : "", 0, 0, root.transform);
			items[i] = text.gameObject.Add<OptionsMenu>(o => { o.myType = type; o.posy = i; o.hoverColor = Color.white; });
		}
		foreach (var o in items) { o.optionsItems = items; o.menuItems = new[] { backMenu }; }
		return root;
	}
}
