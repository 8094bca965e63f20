// The ship, the main level: the two roots every script of the scene leans on, "_Game" and "_Player",
// and the parts each area adds to them (interaction, inventory, ship systems, terminal, pause, enemies,
// the arcade cabinet, the endings), each in its own file.
using UnityEngine;
using UnitySampleAssets.ImageEffects;

/// <summary>
/// Shared handles for the scene's builders. Subway fills gui and enemies first, Player fills
/// player, cam, weaponCam, fps and life, and Game fills game, save, inventory, options, lights and
/// action. A builder that reads a field before the builder that fills it has run gets null.
/// </summary>
public class Ship {
	public GameObject game, player, cam, weaponCam, gui;
	public InterAction action;
	public SaveGame save;
	public Inventory inventory;
	public Options options;
	public LightManager lights;
	public vp_FPSPlayer fps;
	public PlayerLife life;
	public Transform enemies;
	public System.Action late; // run once every area is built (links between areas)
}

public static partial class Scenes {
	/// <summary>
	/// These are partial void methods, so a call to one that has no implementing declaration is
	/// removed at compile time. That is why they return void and take only the Ship.
	/// </summary>
	static partial void ShipInteraction(Ship s);
	static partial void ShipInventory(Ship s);
	static partial void ShipSystems(Ship s);
	static partial void ShipTerminal(Ship s);
	static partial void ShipPause(Ship s);
	static partial void ShipEnemies(Ship s);
	static partial void ShipArcade(Ship s);
	static partial void ShipEndings(Ship s);

	/// <summary>
	/// The order below is load-bearing. Player runs before Game because Game reads s.player, s.fps
	/// and components on s.cam. ShipTerminal runs after Game because it uses s.game, its
	/// ShipStatus, s.save and s.action.
	/// </summary>
	static partial void Subway() {
		var s = new Ship();
		B.Obj("Floor", pos: new Vector3(0, -0.5f, 0)).Box(new Vector3(200, 1, 200));
		s.gui = B.Obj("GUI");
		s.enemies = B.Obj("Enemies").transform;
		Player(s);
		Game(s);
		Weapons(s);
		ShipInteraction(s);
		ShipInventory(s);
		ShipSystems(s);
		ShipTerminal(s);
		ShipPause(s);
		ShipEnemies(s);
		ShipArcade(s);
		ShipEndings(s);
		// This runs after every area is built, so a link added to late can reach objects from any
		// area. The ?. skips the call when no builder has added to late.
		s.late?.Invoke();
	}

	/// <summary>
	/// Creates a GUIText under s.gui, so s.gui must already exist. When on is false the text is
	/// made and then deactivated, so scripts still get a reference they can show later.
	/// </summary>
	static GUIText Hud(Ship s, string name, string text, float x, float y, bool on = true) {
		var t = B.Text(name, text, x, y, s.gui.transform);
		t.gameObject.SetActive(on);
		return t;
	}

	static void Player(Ship s) {
		s.player = B.Obj("_Player", pos: new Vector3(0, 0, 0), tag: "Player", layer: 11);
		var cc = s.player.Add<CharacterController>(c => { c.height = 2; c.radius = 0.4f; c.center = new Vector3(0, 1, 0); });
		s.player.Add<vp_FPSController>(c => { c.MotorAcceleration = 0.1f; c.MotorJumpForce = 0.13f; });
		B.Obj("Target", s.player.transform, new Vector3(0, 1.4f, 0));
		// the player's trigger: a kinematic body, so the triggers it walks into (doors, elevators, vents) meet it
		var detect = B.Obj("DetectCol", s.player.transform, new Vector3(0, 0.9f, 0), layer: 11);
		detect.Box(new Vector3(0.8f, 1.8f, 0.8f), true);
		detect.Add<Rigidbody>(r => r.isKinematic = true);

		s.cam = B.Obj("Main Camera", s.player.transform, new Vector3(0, 1.6f, 0), "MainCamera");
		s.cam.Add<Camera>(c => c.fieldOfView = 60);
		s.cam.Add<AudioListener>();
		s.cam.Add<AudioLowPassFilter>(f => f.enabled = false);
		s.cam.Add<AudioReverbZone>(r => r.enabled = false);
		// Every effect is added here even if it starts off, because Options and PlayerLife later
		// fetch them with GetComponent and would get null otherwise. Only MotionBlur, Blur and
		// Fisheye are switched off below. The rest stay enabled as added.
		foreach (var t in new[] { typeof(Vignetting), typeof(MotionBlur), typeof(Blur), typeof(ColorCorrectionCurves), typeof(NoiseEffect),
			typeof(Bloom), typeof(DepthOfField34), typeof(AntialiasingAsPostEffect), typeof(SSAOPro), typeof(AmplifyMotionEffect),
			typeof(AmplifyColorEffect), typeof(PP_Pulse), typeof(VolumetricLightRenderer), typeof(GlobalFog), typeof(Fisheye) })
			s.cam.AddComponent(t);
		s.cam.GetComponent<MotionBlur>().enabled = false;
		s.cam.GetComponent<Blur>().enabled = false;
		s.cam.GetComponent<Fisheye>().enabled = false;
		var fpsCam = s.cam.Add<vp_FPSCamera>();

		s.weaponCam = B.Obj("WeaponCamera", s.cam.transform);
		// Depth 1 draws this camera after the main camera's default depth of 0, with its own
		// narrower field of view of 50.
		s.weaponCam.Add<Camera>(c => { c.depth = 1; c.fieldOfView = 50; });
		s.weaponCam.Add<ColorCorrectionCurves>();
		s.weaponCam.Add<AmplifyColorEffect>();
		var crosshair = B.Obj("crosshair", s.gui.transform, new Vector3(0.5f, 0.5f, 0));
		// The inset spans -8 to +8 around the anchor at screen point (0.5, 0.5), so the 16-pixel
		// texture is centred on the screen.
		crosshair.Add<GUITexture>(g => { g.texture = B.Tex("crosshair"); g.pixelInset = new Rect(-8, -8, 16, 16); });

		// the guns: children of the weapon camera, numbered by name
		var bullet = B.Prefab("Bullet");
		// The shared bullet prefab starts with vp_Bullet disabled. Its Beam child is turned 90
		// degrees on x and has a gravity-free rigidbody.
		bullet.Add<vp_Bullet>(b => b.enabled = false);
		var beam = B.Obj("Beam", bullet.transform);
		beam.transform.localRotation = Quaternion.Euler(90, 0, 0);
		beam.Add<Rigidbody>(r => r.useGravity = false);
		beam.Add<LaserBeam>();
		// Each tuple gives a gun's name and its AmmoMaxCount. The fire clip name is built from the
		// gun name, for example "1Pistol" loads "1PistolFire". All three guns use the one bullet
		// prefab for both projectile slots.
		foreach (var (name, ammo) in new[] { ("1Pistol", 8), ("2Gun2", 20), ("3Gun3", 4) }) {
			var gun = B.Obj(name, s.weaponCam.transform, new Vector3(0.2f, -0.2f, 0.4f));
			gun.Add<AudioSource>();
			gun.Add<vp_FPSWeapon>();
			gun.Add<vp_FPSShooter>(sh => { sh.ProjectilePrefab = bullet; sh.ProjectilePrefab2 = bullet; sh.AmmoMaxCount = ammo; sh.SoundFire = B.Clip(name + "Fire"); sh.SoundDryFire = B.Clip("DryFire"); sh.SoundReload = B.Clip("Reload"); });
			B.Obj("Sound2_", gun.transform).Add<AudioSource>();
			B.Obj("Point", gun.transform, new Vector3(0, 0, 0.5f)).Add<Life>();
		}

		var charge = B.Obj("GunCharge", s.weaponCam.transform);
		charge.Add<AudioSource>(a => { a.volume = 0; a.playOnAwake = false; });
		var bars = new Renderer[5];
		for (int i = 0; i < 5; i++) bars[i] = B.Obj("ChargeBar" + i, charge.transform).Add<MeshRenderer>(r => r.enabled = false);
		B.Obj("ChargeGlow", charge.transform).Add<MeshRenderer>(r => r.sharedMaterials = new[] { B.Mat("glow") }).gameObject.Add<ColorBounce>();
		var weaponCrosshair = B.Obj("WeaponCrosshair", crosshair.transform);
		weaponCrosshair.Add<GUITexture>(g => { g.texture = B.Tex("weaponcrosshair"); g.enabled = false; });

		// lives = 20, and hitObject points back at the player's own transform.
		s.life = s.player.Add<PlayerLife>(l => { l.lives = 20; l.isPlayer = true; l.hitObject = s.player.transform; });
		// The light, vent and engine objects are created inside the initializer and assigned
		// straight to the player's fields. They are root objects, not children of the player.
		s.fps = s.player.Add<vp_FPSPlayer>(p => {
			p.weaponCamera = s.weaponCam; p.crosshair = crosshair;
			p.lights = B.Obj("ShipLights"); B.Obj("Light", p.lights.transform).Add<Light>();
			p.lights2 = B.Obj("ShipLights2"); B.Obj("Light", p.lights2.transform).Add<Light>();
			p.ventSound = B.Obj("VentSound"); p.ventSound.Add<AudioSource>(a => a.clip = B.Clip("vent", 5));
			p.engineSounds = B.Obj("EngineSound", B.Obj("EngineSounds").transform).Add<AudioSource>(a => { a.clip = B.Clip("engine", 10); a.loop = true; });
		});
		var skull = B.Obj("Skull", s.cam.transform).Add<MeshRenderer>();
		var blood = B.Obj("Blood", s.gui.transform, new Vector3(0.5f, 0.5f, 0)).Add<GUITexture>(g => { g.texture = B.Tex("blood"); g.color = new Color(1, 1, 1, 0); });
		blood.gameObject.Add<AudioSource>(a => { a.clip = B.Clip("heartbeat", 2); a.loop = true; a.enabled = false; });
		charge.Add<GunCharge>(g => { g.chargeBars = bars; g.player = s.fps; g.charge = B.Clip("charge", 1.1f); g.charge2 = B.Clip("charged", 2); });
		weaponCrosshair.Add<WeaponCrosshairs>(w => {
			w.shooter = s.fps; w.newRect = new[] { new Rect(-8, -8, 16, 16), new Rect(-12, -12, 24, 24), new Rect(-16, -16, 32, 32) };
		});
		s.life.blood = blood; s.life.skull = skull; s.life.weaponCamera = s.weaponCam.GetComponent<Camera>();
		s.life.vig = s.cam.GetComponent<Vignetting>();
		// The reset point is 0.1 above the origin where _Player is spawned. resetPos2 is the very
		// same transform.
		s.life.resetPos = B.Obj("ResetPos", pos: new Vector3(0, 0.1f, 0)).transform;
		s.life.resetPos2 = s.life.resetPos;
	}

	// the guns to pick up, something to shoot at, a soda, a vent and a kill plane to step on
	static void Weapons(Ship s) {
		// Tag Interact marks the soda and the three gun pickups below as objects InterAction can
		// use.
		var soda = B.Obj("Soda", pos: new Vector3(2, 1, 0), tag: "Interact");
		soda.Box(new Vector3(0.2f, 0.3f, 0.2f)); soda.Add<MeshRenderer>(); soda.Add<Life>();
		soda.Add<AudioSource>(a => { a.clip = B.Clip("drink", 1); a.playOnAwake = false; });
		B.Obj("Vent", pos: new Vector3(6, 0.5f, -6)).Box(new Vector3(2, 1, 2));
		B.Obj("KillPlane", pos: new Vector3(-6, 0.5f, -6)).Box(new Vector3(2, 1, 2));
		foreach (var (name, z) in new[] { ("PistolGun", -1f), ("Gun2", 0f), ("Gun3", 1f) })
			B.Obj(name, pos: new Vector3(-2, 1, z), tag: "Interact").Box(new Vector3(0.3f, 0.3f, 0.3f));
		var shards = B.Prefab("Shards");
		shards.Add<MeshRenderer>();
		// The beaker's Life gets the Shards prefab as its hitFX.
		B.Obj("Beaker", pos: new Vector3(0, 1.6f, 12)).Box(new Vector3(0.4f, 0.4f, 0.4f)).gameObject.Add<Life>(l => { l.hitFX = shards; });
	}

	static void Game(Ship s) {
		s.game = B.Obj("_Game");
		s.game.Add<AudioSource>();
		var engine = B.Obj("ShipEngine", s.game.transform).Add<AudioSource>(a => { a.clip = B.Clip("shipengine", 20); a.loop = true; });
		// items and theitem are parallel arrays of 12 entries, indexed by the same item number.
		s.game.Add<StoredItems>(i => { i.items = new bool[12]; i.theitem = new GameObject[12]; });
		// Logs and pages get zero-length arrays, so this scene stores no logs, tapes or pages.
		s.game.Add<StoredLogs>(l => { l.logz = new bool[0]; l.tapes = new AudioSource[0]; l.stopSound = B.Clip("stop"); });
		s.game.Add<StoredPages>(p => { p.pages = new bool[0]; p.pageObj = new GameObject[0]; });
		s.lights = s.game.Add<LightManager>();
		s.game.Add<CheevHelper>();
		s.game.Add<ShipStatus>(); // wakes before SaveGame, which loads the course into it (the terminal sets it up)
		s.save = s.game.Add<SaveGame>(g => {
			g.player = s.player.transform; g.shooter = s.fps; g.contrl = s.player.GetComponent<vp_FPSController>();
			// guns and gunz each have 3 entries, one per gun built in Player (1Pistol, 2Gun2,
			// 3Gun3). enemy is empty.
			g.guns = new bool[3]; g.gunz = new GameObject[3]; g.enemy = new bool[0]; g.auxThing = new bool[8]; g.server = new bool[3];
			g.enemyHolder = s.enemies; g.basketball = B.Obj("Basketball").transform;
		});
		s.inventory = s.game.Add<Inventory>();
		ArcadeCabinet(s.game, new Vector3(4, 1, 4), new Vector3(0, -50000, 0), false);
		s.options = s.game.Add<Options>(o => {
			o.cam = s.cam.GetComponent<vp_FPSCamera>();
			o.bloom = s.cam.GetComponent<Bloom>(); o.ssao = s.cam.GetComponent<SSAOPro>(); o.depthField = s.cam.GetComponent<DepthOfField34>();
			o.aa = s.cam.GetComponent<AntialiasingAsPostEffect>(); o.camBlur = s.cam.GetComponent<AmplifyMotionEffect>();
			// Black is a full-screen texture anchored at the screen centre, disabled until Options
			// turns it on.
			o.blackThing = B.Obj("Black", s.gui.transform, new Vector3(0.5f, 0.5f, 0)).Add<GUITexture>(g => { g.texture = B.Tex("black"); g.enabled = false; });
			// The pause menu items stack at x = 0.5, from Resume at y = 0.6 down to Inventory at y
			// = 0.35, in steps of 0.05.
			o.save = Hud(s, "SaveQuit", "Save and Quit", 0.5f, 0.4f); o.resume = Hud(s, "Resume", "Resume", 0.5f, 0.6f);
			o.optionstext = Hud(s, "OptionsText", "Options", 0.5f, 0.55f); o.videoOptions = Hud(s, "VideoOptions", "Video Options", 0.5f, 0.5f);
			o.viewcontrol = Hud(s, "ViewControls", "Controls", 0.5f, 0.45f); o.inventorytext = Hud(s, "InventoryText", "Inventory", 0.5f, 0.35f);
		});
		s.action = s.game.Add<InterAction>(a => {
			a.shooter = s.fps; a.crosshair = s.fps.crosshair;
			a.interactText = Hud(s, "InteractText", "", 0.5f, 0.45f, false).gameObject;
			a.tooltip = Hud(s, "Tooltip", "", 0.5f, 0.3f, false).gameObject;
			a.tooltip.Add<AspectCorrectText>();
			a.pauseText = Hud(s, "PauseText", "Paused", 0.5f, 0.7f, false).gameObject;
			a.pauseText2 = Hud(s, "PauseText2", "", 0.5f, 0.65f, false).gameObject;
			// shipNoise1 and shipNoise2 both point at the single AudioSource on _Game. shipNoise
			// is the looping engine child.
			a.shipNoise = engine; a.shipNoise1 = s.game.GetComponent<AudioSource>(); a.shipNoise2 = s.game.GetComponent<AudioSource>();
			a.debugthing = Hud(s, "Debug", "DEBUG", 0.05f, 0.95f, false).gameObject;
			a.white = B.Tex("white");
			a.weaponCamera = s.weaponCam;
			a.guiCam = B.Obj("GUICamera", s.gui.transform);
			// The mask 1 << 31 limits this camera to layer 31, and depth 2 draws it over the
			// weapon camera. It starts inactive.
			a.guiCam.Add<Camera>(c => { c.depth = 2; c.cullingMask = 1 << 31; });
			a.guiCam.SetActive(false);
		});
		// Footsteps gets two step clips, each loaded with the same 0.3 argument.
		s.game.Add<Footsteps>(f => f.steps = new[] { B.Clip("step1", 0.3f), B.Clip("step2", 0.3f) });
	}
}
