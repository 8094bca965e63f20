// The inventory, the flashlight and the ship's lights. The inventory is an InventoryManager (under GUI)
// whose children are the InventoryButtons, one a slot, each named as the code reads it: "1Sheet<n>" (the 30 pages),
// "2Pistol"/"2Shotgun"/"2SMG" (the guns), "3Flashlight", "4Audiolog<n>" (the 14 logs), "5Fuse",
// "6ServerOne/Two/Three" and "7Pamphlet"; the world's collectables get the InventoryAdder that fills a slot.
// Props stand in x 10..40, z -40..-10: on row z -12.5 (stand at z -14) the flashlight on its holder at x 12, the
// spare fuse at 20, its slot RealFuse at 24 and the servers Server1..3Prop at 28/32/36; their slots ServerOne..Three
// at z -16.5 (stand at z -15 facing -z); a fan that hurts at (30, 1, -30). The ship's lights hang above the region;
// the flashlight itself rides on the player.
using UnityEngine;

public static partial class Scenes {
	static partial void ShipInventory(Ship s) {
		var inv = s.inventory;
		var weaponCam = s.weaponCam.GetComponent<Camera>();
		var pages = s.game.GetComponent<StoredPages>();
		var logs = s.game.GetComponent<StoredLogs>();
		if (!Object.FindObjectOfType<ControllerCheck>()) B.Obj("ControllerCheck").Add<ControllerCheck>();

		// the ship's lights: all lit; the few that stay lit with the flashlight in the dark; the vents
		var lights = new Light[4];
		for (int i = 0; i < lights.Length; i++) lights[i] = B.Obj("CeilingLight", pos: new Vector3(15 + 7 * i, 3, -20)).Add<Light>();
		var some = new Light[2];
		for (int i = 0; i < some.Length; i++) some[i] = B.Obj("EmergencyLight", pos: new Vector3(15 + 14 * i, 3, -30)).Add<Light>(l => { l.color = Color.red; l.enabled = false; });
		var vent = B.Mat("vent");
		B.Obj("VentGlow", pos: new Vector3(38, 2.9f, -38)).Add<MeshRenderer>(r => r.sharedMaterials = new[] { vent });

		// the hint shown when the flashlight is picked up in the dark: the key, or a controller's icon
		var reminder = B.Prefab("FlashlightReminder");
		reminder.Add<DestructMe>(d => { d.isFlash = true; d.delay = 8; });
		var press = B.Text("ReminderText", "", 0.5f, 0.2f, reminder.transform);
		B.Text("ReminderShadow", "", 0.5f, 0.2f, reminder.transform);
		var icon = B.Obj("ReminderIcon", reminder.transform, new Vector3(0.5f, 0.15f, 0));
		icon.Add<GUITexture>(g => { g.texture = B.Tex("xboxY"); g.enabled = false; });
		icon.Add<GUIText>(t => { t.text = "Press    to use the flashlight."; t.enabled = false; });
		icon.Add<XboxIcon>(x => { x.flashlight = true; x.txt = press; });
		s.lights.lights = lights; s.lights.someLights = some; s.lights.ventMat = vent; s.lights.lightReminder = reminder;
		s.lights.powerSound = B.Obj("PowerSound", s.game.transform).Add<AudioSource>(a => { a.clip = B.Clip("powerdown", 2); a.playOnAwake = false; });

		// the hint shown when the pistol is picked up
		if (!s.action.remindFire) {
			var fire = B.Prefab("FireReminder");
			fire.Add<DestructMe>(d => { d.isFire = true; d.delay = 10; });
			B.Text("FireReminderText", "", 0.5f, 0.2f, fire.transform);
			var pad = B.Obj("FireReminderIcon", fire.transform, new Vector3(0.5f, 0.15f, 0));
			pad.Add<GUITexture>(g => { g.texture = B.Tex("xboxRT"); g.enabled = false; });
			pad.Add<XboxIcon>();
			s.action.remindFire = fire;
		}

		// the flashlight on the player (off until FlashlightProp gives it) with its light on the guns
		var point = B.Obj("FlashlightPoint", s.cam.transform, new Vector3(0.3f, -0.3f, 0.2f));
		var torch = B.Obj("Flashlight", s.player.transform, new Vector3(0.3f, 1.3f, 0.2f));
		torch.Add<Light>(l => { l.type = LightType.Spot; l.enabled = false; });
		torch.Add<AudioSource>(a => a.playOnAwake = false);
		Light Off(string name, Transform parent) => B.Obj(name, parent).Add<Light>(l => l.enabled = false);
		var flashlight = torch.Add<Flashlight>(f => {
			f.enabled = false; f.clips = new[] { B.Clip("flashlighton", 0.3f), B.Clip("flashlightoff", 0.3f) };
			f.thegame = s.action; f.thng = point.transform; f.playerLife = s.life;
			f.weaponLight = Off("WeaponLight", s.weaponCam.transform);
			f.carLight = Off("CarLight", torch.transform); f.carLight1 = Off("CarLight1", torch.transform); f.carLight2 = Off("CarLight2", torch.transform);
		});
		s.action.theFlashlight = flashlight; inv.flashlight = flashlight;

		// the flashlight to pick up, on its holder
		var prop = B.Obj("FlashlightProp", pos: new Vector3(12, 1, -12.5f), tag: "Interact");
		prop.Box(new Vector3(0.25f, 0.1f, 0.1f)); prop.Add<MeshRenderer>();
		B.Obj("FLIGHTLIGHT", pos: new Vector3(12, 1.2f, -12.5f)).Add<Light>();
		B.Obj("FlashlightHolder", pos: new Vector3(12, 0.9f, -12.6f)).Add<MeshRenderer>(r => r.sharedMaterials = new[] { B.Mat("holder"), B.Mat("holdermetal"), B.Mat("holderlamp") });

		// a spare fuse and its slot (shown once fitted), and the three servers with their slots (stand at z -14 for
		// the pickups, at z -15 facing -z for the slots): the least that InterAction's handlers use
		var fuse = B.Obj("Fuse", pos: new Vector3(20, 1, -12.5f), tag: "Interact");
		fuse.Box(new Vector3(0.1f, 0.1f, 0.2f)); fuse.Add<MeshRenderer>();
		var slot = B.Obj("RealFuse", pos: new Vector3(24, 1.2f, -12.5f), tag: "Interact");
		slot.Box(new Vector3(0.1f, 0.1f, 0.2f)).enabled = false; slot.Add<MeshRenderer>(r => r.enabled = false);
		string[] number = { "One", "Two", "Three" };
		var servers = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			servers[i] = B.Obj("Server" + (i + 1) + "Prop", pos: new Vector3(28 + 4 * i, 1, -12.5f), tag: "Interact");
			servers[i].Box(new Vector3(0.3f, 0.1f, 0.4f)); servers[i].Add<MeshRenderer>();
			var rack = B.Obj("Server" + number[i], pos: new Vector3(28 + 4 * i, 1.2f, -16.5f));
			rack.Box(new Vector3(0.3f, 0.1f, 0.4f)); rack.Add<MeshRenderer>(r => r.enabled = false);
			rack.Add<AudioSource>(a => { a.clip = B.Clip("serverin"); a.playOnAwake = false; });
		}
		s.action.serverProps = servers;

		// a fan: walking into it hurts (vp_FPSController), and a hit may cut the power once the fuse is fixed
		B.Obj("FanModel", pos: new Vector3(30, 1, -30)).Box(new Vector3(1, 2, 1));

		// the inventory: background, the audiolog and page count, the tooltip and the buttons
		var man = B.Obj("InventoryManager", s.gui.transform).Add<InventoryManager>(m => {
			m.action = s.action; m.inventory = inv; m.weaponCamera = weaponCam; m.joyString = "Horizontal"; m.joyString2 = "Vertical";
			m.background = B.Obj("InventoryBackground", s.gui.transform, new Vector3(0.5f, 0.5f, 0)).Add<GUITexture>(g => {
				g.texture = B.Tex("inventorybg"); g.pixelInset = new Rect(-220, -140, 440, 280); g.enabled = false; });
			m.pageLogCounter = new[] { B.Text("InventoryCount", "", 0.5f, 0.75f, s.gui.transform) };
		});
		B.Text("InventoryTooltip", "", 0.5f, 0.28f, man.transform);
		var hover = B.Clip("inventoryhover", 0.2f);
		InventoryButton Slot(string name, string type, int num, string tip, string tex) {
			var g = B.Obj(name, man.transform, new Vector3(0, 0, 1000));
			g.transform.localScale = Vector3.zero;
			g.Add<GUITexture>(t => { t.texture = B.Tex(tex); t.pixelInset = new Rect(-28, -28, 56, 56); t.enabled = false; });
			g.Add<AudioSource>(a => { a.clip = hover; a.playOnAwake = false; });
			return g.Add<InventoryButton>(b => {
				b.typeID = type; b.typeNum = num; b.tooltipText = tip; b.hoverColor = Color.white; b.man = man;
				b.flashlight = flashlight; b.shooter = s.fps; b.action = s.action; b.storedPages = pages; b.storedLogs = logs;
				b.inventory = inv; b.weaponCamera = weaponCam; b.pamp = s.action.pamp;
			});
		}
		void Adder(GameObject thing, InventoryButton button, string tip) {
			if (thing && !thing.GetComponent<InventoryAdder>()) thing.Add<InventoryAdder>(a => { a.man = man; a.button = button; a.tooltipText = tip; });
		}
		for (int i = 0; i < 30; i++) Slot("1Sheet" + i, "Sheet", i, "Page " + (i + 1), "pageicon");
		foreach (var sheet in pages.pageObj) Adder(sheet, null, "Page " + (sheet.GetComponent<ButtonDoor>().pageNum + 1));
		string[] guns = { "Pistol", "Shotgun", "SMG" }, pickups = { "PistolGun", "Gun2", "Gun3" };
		for (int i = 0; i < 3; i++) {
			var pickup = GameObject.Find(pickups[i]);
			Adder(pickup, Slot("2" + guns[i], "Gun", i + 1, guns[i], guns[i].ToLowerInvariant() + "icon"), guns[i]);
			if (!s.save.gunz[i]) s.save.gunz[i] = pickup; // a loaded game hides the guns held
		}
		Adder(prop, Slot("3Flashlight", "Flashlight", 0, "Flashlight", "flashlighticon"), "Flashlight");
		var slots = new InventoryButton[14];
		for (int i = 0; i < 14; i++) slots[i] = Slot("4Audiolog" + i, "Audiolog", i, "Audiolog " + (i + 1), "audiologicon");
		foreach (var tape in Object.FindObjectsOfType<SubtitleManager>())
			Adder(tape.transform.parent.gameObject, slots[tape.thisIndex], "Audiolog " + (tape.thisIndex + 1));
		Adder(fuse, Slot("5Fuse", "", 0, "Fuse", "fuseicon"), "Fuse");
		for (int i = 0; i < 3; i++) Adder(servers[i], Slot("6Server" + number[i], "", 0, "Server", "servericon"), "Server");
		Adder(s.action.pamp, Slot("7Pamphlet", "Pamphlet", 0, "Pamphlet", "pamphleticon"), "Pamphlet");
	}
}
