/*
 * Runs the first-person player's interaction with the world. Each frame, Update handles the debug
 * toggles, pause and unpause, closing sheets and pamphlets, and a camera ray that shows an
 * interact prompt over objects tagged Interact. When Interact is pressed on such an object, its
 * RaycastHit is kept in hit and the object's name picks the handler of the same name in this
 * class. Most handlers then read hit, and several yielding ones set busy so that no new press
 * replaces it while they wait. Pause, sheet, pamphlet and cheat-laptop modes freeze play by
 * disabling camera and weapon components and cutting Time.timeScale, and their return code
 * restores these. Progress on guns, fuses, servers and the engine puzzle is written into
 * StoredItems and SaveGame as it happens.
 */
using System;
using System.Collections;
using UnityEngine;
using UnitySampleAssets.ImageEffects;

public class InterAction : MonoBehaviour {
	
	/// <summary>
	/// Reach in world units of both camera rays; objects farther away get no prompt and cannot be
	/// used.
	/// </summary>
	public float rayDistance = 3f;
	public GameObject eyeCloseOpen;
	public GameObject eyeClose;
	public GameObject eyeOpen;
	/// <summary>
	/// True while a modal action or a pushed-button animation runs. Update starts no new
	/// interaction or pause while it is set, and ManageCrosshair hides the crosshair.
	/// </summary>
	public bool busy;
	public Texture2D white;
	private Camera cam;
	/// <summary>
	/// Target of the last Interact press. Handlers started by name read it, so it must stay
	/// unchanged while a handler still needs it.
	/// </summary>
	private RaycastHit hit;
	/// <summary>
	/// Result of the per-frame look ray, used only for the prompt, tooltip and data cube. Keeping
	/// it apart from hit means hovering never changes the object a running handler works on.
	/// </summary>
	private RaycastHit lookHit;
    public GameObject interactText;
	public AudioClip click;
	public vp_FPSPlayer shooter;
	private GameObject theGame;
	public bool isPaused;
	public bool canPause;
	public GameObject crosshair;
	public bool reallybusy;
	public GameObject fullscreenText;
	public GameObject flashlightText;
	public GameObject pauseText;
	public Vignetting vignet;
	public Datacube dataCube;
	public MessageList msg;
	/// <summary>
	/// Wine bottles drunk in the current spell; GetDrunk raises it and sets it back to zero when
	/// its timer runs out.
	/// </summary>
	private int howDrunk;
	private SaveGame save;
	private Inventory inventory;
	private Arcade arcade;
	private AudioReverbZone rev;
	public bool outBus;
	public Color SHIPCOLOR;
	public Vector3 wakeUpPosition;
	public Vector3 wakeUpRotation;
	public static bool playerWakeUp;
	
	/// <summary>
	/// Debug switch shared by all scripts. Start turns it on only in the editor, and Right Shift +
	/// Backspace flips it at run time.
	/// </summary>
	public static bool isBug = false;
	
	/// <summary>
	/// Static copy of tooltip, set in Awake, so other scripts can reach the tooltip without a
	/// reference to this component.
	/// </summary>
	public static GameObject intTooltip;
	public GameObject tooltip;
	public AudioSource shipNoise1;
	public AudioSource shipNoise2;
	private Life playerLife;
	private bool doOnce;
	
	/// <summary>
	/// Key labels under interactText, filled with the Interact key name by OnMouseOver.
	/// </summary>
	private GUIText[] interactKeyTexts;
	
	public Flashlight theFlashlight;
	public GameObject pauseText2;
	public Texture2D newCrosshair;
	public GameObject remindFire;
	public Vector3 arcadePos;
	public bool hasName;
	public GameObject crazyWhite;
	public ParticleSystem ambientDust2;
	public Light dockLight;
	public GameObject shuttleLights;
	public Material shipMat;
	public Color shipColor;
	public Light shuttleBulb;
	private Basketball bball;
	/// <summary>
	/// Player position saved by the J debug key so that a second press can return there.
	/// </summary>
	private Vector3 theOldPos;
	public ShipStatus ship;
	public AudioSource shipNoise;
	public GameObject debugthing;
	
	/// <summary>
	/// Runs before Start: applies the short cull distances of DoMiniLayerCull, sets standard
	/// gravity, publishes the tooltip and starts the ship noise.
	/// </summary>
	private void Awake() {
		DoMiniLayerCull();
		Physics.gravity = new Vector3(0, -9.81f, 0);
		intTooltip = tooltip;
		shipNoise.Play();
	}
	
	// Use this for initialization
	private void Start () {
		
		Application.targetFrameRate = 144;
		guiCam.SetActive(true);
		gameObject.AddComponent<ResHelper>();
		if (Application.isEditor) {
			isBug = true;
		} else {
			isBug = false;
		}
		busy = false;
		// Everything below caches components found through the main camera, this object and the
		// object named "_Game". Later code reads these without null checks.
		cam = Camera.main.GetComponent<Camera>();
		theGame = GameObject.Find ("_Game");
		vignet = cam.GetComponent<Vignetting>();
		Cursor.lockState = CursorLockMode.Locked;
		Cursor.visible = false;
		// The camera's parent is the player body, whose Life component holds health and the
		// dontHit flags.
		playerLife = cam.transform.parent.GetComponent<Life>();
		// motorAdd is static and so keeps its value across scene loads; it is cleared here for
		// each level.
		motorAdd = 0f;
		save = GetComponent<SaveGame>();
		inventory = GetComponent<Inventory>();
		cam.useOcclusionCulling = true;
		arcade = GetComponent<Arcade>();
		// The true argument also collects inactive labels, because interactText is hidden most of
		// the time.
		interactKeyTexts = interactText.GetComponentsInChildren<GUIText>(true);
	}
	
	/// <summary>
	/// Eases the camera toward the wake-up pose until ten seconds after level load, then clears
	/// playerWakeUp two seconds later. A Lerp factor of Time.deltaTime moves a fixed share of the
	/// remaining gap each frame, about 1.7 percent at 60 fps, so the pose is approached but not met
	/// exactly.
	/// </summary>
	IEnumerator WakeUpPlayer () {
		while(Time.timeSinceLevelLoad < 10) {
			cam.transform.localPosition = Vector3.Lerp(cam.transform.localPosition, wakeUpPosition, 1f * Time.deltaTime);
			cam.transform.localEulerAngles = Vector3.Lerp(cam.transform.localEulerAngles, wakeUpRotation, 1f * Time.deltaTime);
			yield return null;
		}
		yield return new WaitForSeconds(2f);
		playerWakeUp = false;
	}
	
	// Update is called once per frame
	private void Update()
	{
		// The Left Shift + F-key audio toggles work only in debug mode. They change each
		// AudioSource that exists at that moment, so sources created later keep their own
		// settings.
		if (isBug) {
			if (Input.GetKey(KeyCode.LeftShift) && Input.GetKeyDown(KeyCode.F7)) {
				// F7 makes every source fully 2D with no Doppler.
				foreach (AudioSource source in FindObjectsOfType(typeof(AudioSource))) {
					source.spatialBlend = 0;
					source.dopplerLevel = 0;
				}
			}
			if (Input.GetKey(KeyCode.LeftShift) && Input.GetKeyDown(KeyCode.F4)) {
				// F4 forces mono output and plays the ShipEngine child's source.
				AudioSettings.speakerMode = AudioSpeakerMode.Mono;
				base.transform.FindChild("ShipEngine").GetComponent<AudioSource>().Play();
			}
			// F6 removes effects, listener effects, reverb zones and Doppler from every source.
			if (Input.GetKey(KeyCode.LeftShift) && Input.GetKeyDown(KeyCode.F6)) {
				foreach (AudioSource source in FindObjectsOfType(typeof(AudioSource))) {
					source.bypassEffects = true;
					source.bypassListenerEffects = true;
					source.bypassReverbZones = true;
					source.dopplerLevel = 0;
				}
			}
			// F5 does the same as F6 except that sources on objects named "LoudSpeaker" get their
			// effects back.
			if (Input.GetKey(KeyCode.LeftShift) && Input.GetKeyDown(KeyCode.F5)) {
				foreach (AudioSource source in FindObjectsOfType(typeof(AudioSource))) {
					if (source.gameObject.name != "LoudSpeaker") {
						source.bypassEffects = true;
						source.bypassListenerEffects = true;
						source.bypassReverbZones = true;
						source.dopplerLevel = 0;
					} else {
						source.bypassEffects = false;
						source.bypassListenerEffects = false;
						source.bypassReverbZones = false;	
					}
				}
			}
		}
		// During the ending, each ship loop loses 0.05 volume per second, so a source at full
		// volume falls silent after 20 seconds.
		if (ending) {
			shipNoise.volume -= 0.05f * Time.deltaTime;
			shipNoise1.volume -= 0.05f * Time.deltaTime;
			shipNoise2.volume -= 0.05f * Time.deltaTime;
		}
		if (Input.GetKeyDown(KeyCode.Backspace) && Input.GetKey(KeyCode.RightShift))
		{
			isBug = !isBug;
		}
		
		// debugthing is visible exactly while debug mode is on, and the debug keys are read only
		// then.
		if (isBug)
		{
			DoDebugKeys();
			debugthing.SetActive(true);
		}
		else
		{
			debugthing.SetActive(false);
		}
		// | binds tighter than &&, so this reads: (Interact or joystick button) and a pamphlet is
		// open and pages remain. A press on the last page moves currentPage past the end without
		// showing a page. With three pages, a press on index 2 makes it 3, and the next check
		// closes the pamphlet in the same frame.
		if (cInput.GetKeyDown("Interact") | Input.GetKeyDown(KeyCode.Joystick5Button2) && hasPamp && currentPage < pampPages.Length) {
			currentPage++;
			if (currentPage < pampPages.Length) {
				Pamphlet();
			}
		}
		// Once past the last page, the press closes the pamphlet and Update ends for this frame,
		// so the interaction code below does not also act on the press.
		if (cInput.GetKeyDown("Interact") | Input.GetKeyDown(KeyCode.Joystick5Button2) && hasPamp && currentPage >= pampPages.Length) {
			StartCoroutine("ReturnPamp");
			return;
		}
		
		// The first Interact press removes the flashlight hint for good.
		if (cInput.GetKeyDown("Interact") | Input.GetKeyDown(KeyCode.Joystick5Button2) && flashlightText) {
			Destroy(flashlightText);
		}
		
		// Pause keys are ignored while ArcadeInput.isTyping is set, while the inventory is shown,
		// or in the first two seconds after load.
		if (!ArcadeInput.isTyping && Time.timeSinceLevelLoad > 2f && !inventory.show) {
			// Reads as (Escape or Pause) and paused and no OptionsMenu object present, so an open
			// options menu keeps these keys from unpausing here.
			if (((Input.GetKeyDown(KeyCode.Escape) | cInput.GetKeyDown("Pause") && isPaused) && !GameObject.Find("OptionsMenu"))) {
				StartCoroutine("UnPauseGame");
			} else if ((Input.GetKeyDown(KeyCode.Escape) | cInput.GetKeyDown("Pause")) && canPause && !busy && !reallybusy && !isPosLocked) {
				StartCoroutine("PauseGame");
			}
			if (isPaused && Input.GetKeyDown(KeyCode.Joystick5Button1) && !GameObject.Find("OptionsMenu")) {
				StartCoroutine("UnPauseGame");
			}
		}
		// Built game only: if the cursor is no longer locked during normal play, the game pauses
		// on its own.
		if (Cursor.lockState != CursorLockMode.Locked && !isPaused && !busy && !Application.isEditor && !inventory.show && Time.timeSinceLevelLoad > 2f && !isPosLocked) {
			StartCoroutine("PauseGame");
		}
		// The same automatic pause happens when SteamManager reports its overlay; PauseGame then
		// clears that flag.
		if (SteamManager.isOverlay && !isPaused && !busy && !Application.isEditor && !inventory.show && Time.timeSinceLevelLoad > 2f && !isPosLocked) {
			StartCoroutine("PauseGame");
		}
		// Any key relocks and hides the cursor, unless the menu, inventory or arcade game needs it
		// free.
		if (Input.anyKeyDown && !isPaused && !inventory.show && !arcade.isPlaying) {
			Cursor.lockState = CursorLockMode.Locked;
			Cursor.visible = false;
		}
		Ray lookRay = new Ray(cam.transform.position, cam.transform.forward);
		// EverythingBut(2, 11) leaves out layers 2 and 11. audiolog moves collected logs to layer
		// 11, so this ray then passes through them. While busy, the else branch runs and the
		// prompt stays hidden.
		if (Physics.Raycast(lookRay, out lookHit, rayDistance, LayerMaskHelper.EverythingBut(2, 11)) && !busy) {
			// looking2 is true only while the ray rests on the arcade cabinet.
			if (lookHit.transform.name == "ArcadeCabinet") {
				vp_FPSPlayer.looking2 = true;
			} else {
				vp_FPSPlayer.looking2 = false;
			}
			// DontRequireReceiver lets objects without ChangeText ignore the message. ChangeText
			// is sent every frame the object is looked at while doOnce is false.
			if (lookHit.transform.tag == "Interact" && !inventory.show) {
				if (!doOnce) {
					lookHit.transform.SendMessage("ChangeText", SendMessageOptions.DontRequireReceiver);
				}
				OnMouseOver();
			}
			// Untagged targets or an open inventory hide the prompt. The tooltip is reset only
			// after the first two seconds of the level.
			if (lookHit.transform.tag == "Untagged" || inventory.show) {
				interactText.SetActive(false);
				if (Time.timeSinceLevelLoad > 2f && tooltip.activeSelf) {
					tooltip.BroadcastMessage("ResetText");
					tooltip.SetActive(false);
				}
				// Looking away from an open data cube closes it and brings back the crosshair.
				if (hasDataCube) {
					dataCube.enabled = false;
					crosshair.GetComponent<GUITexture>().enabled = true;
					hasDataCube = false;
				}
			}
		}
		else
		{
			// A missed ray, or busy being set, gets the same cleanup and also clears the arcade
			// look flag.
			interactText.SetActive(false);
			if (Time.timeSinceLevelLoad > 2f && tooltip.activeSelf) {
				tooltip.BroadcastMessage("ResetText");
				tooltip.SetActive(false);
			}
			vp_FPSPlayer.looking2 = false;
			if (hasDataCube) {
				dataCube.enabled = false;
				crosshair.GetComponent<GUITexture>().enabled = true;
				hasDataCube = false;
			}
		}
		// While a data cube stays open, its view replaces the crosshair.
		if (hasDataCube) {
			crosshair.GetComponent<GUITexture>().enabled = false;
		}
		// && binds tighter than ||, so this fires when a sheet is open and any of Interact, Pause,
		// Escape or Inventory was pressed. Returning at once keeps the same press from also using
		// whatever lies under the crosshair.
		if (hasSheet && cInput.GetKeyDown("Interact") && hasSheet || cInput.GetKeyDown("Pause") && hasSheet || (Input.GetKeyDown(KeyCode.Escape) && hasSheet) || cInput.GetKeyDown("Inventory") && hasSheet) {
			StartCoroutine("ReturnSheet");
			return;
		}
		// A new ray fills hit. Again this reads as (Interact or joystick button) and not busy and
		// no sheet open.
		if (cInput.GetKeyDown("Interact") | Input.GetKeyDown(KeyCode.Joystick5Button2) && !busy && !hasSheet)
		{	
			Ray ray = new Ray(cam.transform.position, cam.transform.forward);
			if (Physics.Raycast(ray, out hit, rayDistance, LayerMaskHelper.EverythingBut(2, 11)) && hit.transform.tag == "Interact" && !inventory.show)
			{
				// Every used object first gets DoInventoryAdd; objects without that method ignore
				// it.
				hit.transform.SendMessage("DoInventoryAdd", SendMessageOptions.DontRequireReceiver);
				// Sheets skip name dispatch: Sheet opens the page, then the inventory's page list
				// is refreshed.
				if (hit.transform.name == "Sheet")
				{
					Sheet(hit.transform.gameObject);
					inventory.CheckPages();
				}
				else
				{
					// The object's name must equal the name of a handler in this class, so
					// renaming either side breaks the link.
					hit.transform.SendMessage("ResetOnce", SendMessageOptions.DontRequireReceiver);
					StartCoroutine(hit.transform.name);
				}
			}
		}
		ManageCrosshair();
	}
	
	/// <summary>
	/// Hides or places the crosshair every frame. The first two checks hide it for settings and
	/// states that never show it. Otherwise it shows at screen centre, unless the prompt is up and
	/// toolTips is not 2. Zoomed to at most two thirds of the set field of view, it is parked
	/// off-screen: with Options.camFov 60, any fov of 40 or less moves it to hideCrossPos.
	/// </summary>
	private void ManageCrosshair()
	{
		if (OptionsMenu.crosshair == 0 || inventory.show || vp_FPSPlayer.looking || cInput.GetKey("Aim Down Sights")) {
			crosshair.SetActive(false);
			return;
		}
		if (playerLife.dontHit || arcade.isPlaying || busy || shooter.ball) {
			crosshair.SetActive(false);
			return;
		}
		if (interactText.activeSelf && OptionsMenu.toolTips != 2) {
			crosshair.SetActive(false);
		} else {
			crosshair.SetActive(true);
			crosshair.transform.position = defCrossPos;
		}
		if (crosshair && !shooter.dontFire) {
			if (cam.fieldOfView <= Options.camFov / 1.5f) {
				crosshair.transform.position = hideCrossPos;
			} else if (!interactText.activeSelf) {
				crosshair.transform.position = defCrossPos;
			}
		}
	}
	
	/// <summary>
	/// Called from Update on each frame the look ray rests on an Interact object. toolTips 1 also
	/// shows the tooltip, 2 hides both tooltip and prompt and returns early, and any other value
	/// hides only the tooltip.
	/// </summary>
	private void OnMouseOver()
	{
		if (OptionsMenu.toolTips == 1) {
			tooltip.SetActive(true);
		} else if (OptionsMenu.toolTips == 2) {
			tooltip.SetActive(false);
			interactText.SetActive(false);
			return;
		} else {
			tooltip.SetActive(false);
		}
		// "Alpha" and "Keypad" are removed from the key name, so "Alpha1" shows as "1". A name
		// still longer than two characters, or toolTips -1, uses the handt character instead.
		string strKey = cInput.GetText("Interact").Replace("Alpha", string.Empty).Replace("Keypad", string.Empty);
		interactText.SetActive(true);
		if (strKey.Length > 2 || OptionsMenu.toolTips == -1) {
			strKey = handt.ToString();
		}
		for (int i=0;i<interactKeyTexts.Length;i++) {
			// With a controller, the labels are left blank.
			if (!ControllerCheck.isController) {
				interactKeyTexts[i].text = strKey;
			} else {
				interactKeyTexts[i].text = string.Empty;
			}
		}
		// An open data cube keeps the prompt hidden even after it was shown above.
		if (hasDataCube) {
			interactText.SetActive (false);
		}
	}
	
	/// <summary>
	/// Crosshair positions in viewport units: the screen centre, and a point far outside the screen
	/// that hides the crosshair without disabling it.
	/// </summary>
	private Vector3 defCrossPos = new Vector3(0.5f, 0.5f, 0f);
	private Vector3 hideCrossPos = new Vector3(500f, 500f, 0f);
	/// <summary>
	/// Fallback glyph shown in place of key names that are too long for the label.
	/// </summary>
	private char handt = (char) 62042;
	
	/// <summary>
	/// Sets per-layer cull distances on the main camera; objects on a layer vanish beyond its
	/// distance. All 32 layers get 100, then layer 1 gets 200 and layer 4 gets 1000. BusDoor and
	/// the J debug key apply this wider set in place of the one Awake applies.
	/// </summary>
	public void DoLayerCull ()
	{
		float[] distances = new float[32];
		for (int i = 0; i < distances.Length; i++)
		{
			distances[i] = 100f;
		}
		distances[9] = 100f;
		distances[12] = 100f;
		distances[1] = 200f;
		distances[4] = 1000f;
		Camera.main.layerCullDistances = distances;
	}
	
	/// <summary>
	/// Shorter cull set applied in Awake, before BusDoor switches to DoLayerCull: 25 for each
	/// layer, 50 for layer 0 and 1000 for layer 4.
	/// </summary>
	public void DoMiniLayerCull ()
	{
		float[] distances = new float[32];
		for (int i = 0; i < distances.Length; i++)
		{
			distances[i] = 25f;
		}
		distances[0] = 50f;
		distances[9] = 25f;
		distances[12] = 25f;
		distances[1] = 25f;
		distances[4] = 1000f;
		Camera.main.layerCullDistances = distances;
	}
	
	/// <summary>
	/// Shakes the camera and plays its animation. The animation is not restarted if it is already
	/// running, so repeated hits do not stack it.
	/// </summary>
	public void Pain ()
	{
		cam.GetComponent<vp_FPSCamera>().DoEarthQuake(0.15f, 0.15f, 0.2f, 0.15f, 0.0f);
		if (!cam.GetComponent<Animation>().isPlaying) {
			cam.GetComponent<Animation>().Play();
		}
	}
	
	/// <summary>
	/// Same as Pain without the shake.
	/// </summary>
	public void Pain2 ()
	{
		if (!cam.GetComponent<Animation>().isPlaying) {
			cam.GetComponent<Animation>().Play();
		}
	}
	
	/// <summary>
	/// Spawns the eye-close effect with the white face and keeps busy set until the effect reports
	/// halfway, checking every 0.1 seconds.
	/// </summary>
	private IEnumerator doTest()
	{
		busy = true;
		GameObject tempEye = Instantiate(eyeCloseOpen) as GameObject;
		EyeCloseOpen eyeFade = tempEye.GetComponent<EyeCloseOpen>();
		eyeFade.face = white;
		while (true) {
			if (eyeFade.halfway) {
				break;
			}
			yield return new WaitForSeconds(0.1f);
		}
		busy = false;
	} 
	
	/// <summary>
	/// Flashes the pressed key black for 0.05 seconds, then restores its colour. SetNum runs only
	/// while the pad text is shorter than four characters, so an entry stops at four digits.
	/// </summary>
	private IEnumerator numpad() {
		busy = true;
		Color tempColor = hit.transform.GetComponent<Renderer>().material.color;
		hit.transform.GetComponent<Renderer>().material.color = Color.black;
		hit.transform.GetComponent<AudioSource>().Play();
		PadButton pad = hit.transform.GetComponent<PadButton>();
		yield return new WaitForSeconds(0.05f);
		hit.transform.GetComponent<Renderer>().material.color = tempColor;
		if (pad.gText.text.Length < 4) {
			pad.StartCoroutine("SetNum");
		}
	}
	
	/// <summary>
	/// Freezes the player: it stops the shake, disables camera look, flashlight and shooter, clears
	/// the fire gauge and sets busy. ResumeControls undoes this.
	/// </summary>
	public void DelayControls ()
	{
		shooter.ResetState();
		shooter.isRunning = false;
		cam.GetComponent<vp_FPSCamera>().StopEarthQuake();
		cam.GetComponent<vp_FPSCamera>().enabled = false;
		theFlashlight.enabled = false;
		shooter.fireGuage = 0f;
		shooter.isup = -2;
		shooter.enabled = false;
		busy = true;
	}
	
	/// <summary>
	/// Clears the fire gauge, waits one second, then gives back camera, flashlight and shooter and
	/// clears busy. Weapon states return half a second after that.
	/// </summary>
	public IEnumerator ResumeControls ()
	{
		shooter.fireGuage = 0f;
		shooter.isup = -2;
		yield return new WaitForSeconds(1f);
		cam.GetComponent<vp_FPSCamera>().enabled = true;
		theFlashlight.enabled = true;
		shooter.ResetState();
		shooter.ReenableWeaponStatesIn(0.5f);
		shooter.fireGuage = 0f;
		shooter.enabled = true;
		busy = false;
	}
	
	/// <summary>
	/// Opens the pause menu, but only if canPause is set. Play is frozen with Time.timeScale
	/// 0.00001 and AudioListener.pause, and the weapon, look, footsteps and ambient sound are
	/// turned off. A garbage collection is forced while the game is stopped. UnPauseGame reverses
	/// each step.
	/// </summary>
	private void PauseGame ()
	{
		if (canPause) {
			SteamManager.isOverlay = false;
			shooter.isRunning = false;
			
			System.GC.Collect();
			
			cam.GetComponentInChildren<vp_FPSWeapon>().enabled = false;
			if (hasDataCube) {
				hasDataCube = false;
				dataCube.enabled = false;
			}
			
			if (pauseText2 && pauseText2.activeSelf) {
				Destroy(pauseText2);
			}
			
			busy = true;
			GetComponent<Options>().show = true;
			shooter.enabled = false;
			cam.GetComponent<vp_FPSCamera>().enabled = false;
			// The weapon camera is blurred only once a gun is held; hasGun is static and kept
			// across scene loads.
			if (hasGun) {
				shooter.weaponCamera.GetComponent<Camera>().GetComponent<Blur>().enabled = true;
			}
			shooter.haltFire = 0.2f;
			shooter.CurrentWeapon.GetComponent<AudioSource>().volume = 0;
			cam.GetComponent<Blur>().enabled = true;
			theGame.GetComponent<Footsteps>().enabled = false;
			theGame.GetComponent<AudioSource>().volume = 0f;
			if (crosshair) {
				crosshair.GetComponent<GUITexture>().enabled = false;
			}
			pauseText.SetActive(true);
			isPaused = true;
			Cursor.lockState = CursorLockMode.None;
			Cursor.visible = true;
			if (ControllerCheck.isController) {
				// With a controller, the cursor goes to the middle column, two thirds down the
				// screen: on 1920x1080 that is (960, 720).
				ProMouse.Instance.SetCursorPosition (Screen.width / 2, (int)(Screen.height / 1.5f));
			}
			if (fullscreenText) {
				fullscreenText.SetActive(false);
			}
			if (flashlightText) {
				flashlightText.SetActive(false);
			}
			shooter.fireGuage = 0f;
			Time.timeScale = 0.00001f;
			AudioListener.pause = true;
		}
	}
	
	/// <summary>
	/// Starts UnPauseGame after a short wait in scaled time.
	/// </summary>
	public IEnumerator dero() {
		yield return new WaitForSeconds(0.01f);
		StartCoroutine("UnPauseGame");
	}
	
	/// <summary>
	/// Reverses PauseGame, and also clears the run, lean and zoom states. The cursor is relocked
	/// only if the inventory is closed.
	/// </summary>
	private void UnPauseGame()
	{
		busy = false;
		shooter.enabled = true;
		GetComponent<Options>().show = false;
		cam.GetComponent<vp_FPSCamera>().enabled = true;
		if (hasGun) {
			shooter.weaponCamera.GetComponent<Camera>().GetComponent<Blur>().enabled = false;
			shooter.SetState("Zoom", false);
		}
		shooter.SetState("Run", false);
		shooter.SetState("Lean", false);
		shooter.SetState("LeanRight", false);
		cam.GetComponent<Blur>().enabled = false;
		shooter.CurrentWeapon.GetComponent<AudioSource>().volume = 1f;
		if (crosshair) {
			crosshair.GetComponent<GUITexture>().enabled = true;
		}
		theGame.GetComponent<Footsteps>().enabled = true;
		
		if (!inventory.show) {
			Cursor.lockState = CursorLockMode.Locked;
			Cursor.visible = false;
		}
		if (fullscreenText) {
			fullscreenText.SetActive(true);
		}
		if (flashlightText) {
			flashlightText.SetActive(true);
		}
		pauseText.SetActive(false);
		Time.timeScale = 1f;
		isPaused = false;
		cam.GetComponentInChildren<vp_FPSWeapon>().enabled = true;
		AudioListener.pause = false;
	}
	
	/// <summary>
	/// Maps 1, 2 and 3 to the shooter's three gun flags; any other value changes nothing.
	/// </summary>
	private void DoGun (int i)
	{
		if (i == 1) {
			hasGun = true;
			shooter.hasGun = true;
		}
		if (i == 2) {
			hasGun = true;
			shooter.hasGun2 = true;
		}
		if (i == 3) {
			hasGun = true;
			shooter.hasGun3 = true;
		}
	}
	
	/// <summary>
	/// Takes the second gun. The world prop is destroyed only when hit really is that prop, since
	/// the debug B key also starts this with whatever hit holds. Weapon 2 is selected, and after
	/// 0.16 seconds the gun is put away if firing is blocked. The crosshair is then resized and the
	/// gun recorded in StoredItems slot 1 and save.guns[1].
	/// </summary>
	private IEnumerator Gun2()
	{
		if (hit.transform && hit.transform.name == "Gun2") {
			Destroy(hit.transform.gameObject);
		}
		shooter.SetWeapon(2);
		yield return new WaitForSeconds(0.16f);
		if (shooter.dontFire) { shooter.TurnOnGun(false); }
		shooter.crosshair.BroadcastMessage("ChangeRect", 2, SendMessageOptions.DontRequireReceiver);
		shooter.hasGun2 = true;
		hasGun = true;
		GetComponent<StoredItems>().items[1] = true;
		save.guns[1] = true;
	}
	
	/// <summary>
	/// Same as Gun2 for weapon 3, StoredItems slot 2 and save.guns[2].
	/// </summary>
	private IEnumerator Gun3()
	{
		if (hit.transform && hit.transform.name == "Gun3") {
			Destroy(hit.transform.gameObject);
		}
		shooter.SetWeapon(3);
		yield return new WaitForSeconds(0.16f);
		if (shooter.dontFire) { shooter.TurnOnGun(false); }
		shooter.crosshair.BroadcastMessage("ChangeRect", 3, SendMessageOptions.DontRequireReceiver);
		shooter.hasGun3 = true;
		hasGun = true;
		GetComponent<StoredItems>().items[2] = true;
		save.guns[2] = true;
	}
	
	/// <summary>
	/// Same as Gun2 for weapon 1, StoredItems slot 0 and save.guns[0]. The fire reminder is spawned
	/// the first time only, because the field is cleared afterward.
	/// </summary>
	private IEnumerator PistolGun()
	{
		if (hit.transform && hit.transform.name == "PistolGun") {
			if (remindFire) {
				Instantiate(remindFire);
				remindFire = null;
			}
			Destroy(hit.transform.gameObject);
		}
		shooter.SetWeapon(1);
		yield return new WaitForSeconds(0.16f);
		if (shooter.dontFire) { shooter.TurnOnGun(false); }
		shooter.crosshair.BroadcastMessage("ChangeRect", 1, SendMessageOptions.DontRequireReceiver);
		shooter.hasGun = true;
		hasGun = true;
		GetComponent<StoredItems>().items[0] = true;
		save.guns[0] = true;
	}
	
	/// <summary>
	/// Static, so it is shared by all instances and survives scene loads.
	/// </summary>
	private static bool hasGun;
	
	/// <summary>
	/// Collects an audio log. The log is detached from its parent and marked in StoredLogs under
	/// its SubtitleManager index, and it plays at once when autoplay is 1. Its model and button are
	/// then hidden, its tag cleared and its layer set to 11, which both rays skip. Finally the
	/// inventory's log list is refreshed.
	/// </summary>
	private void audiolog()
	{
		hit.transform.parent = null;
		GetComponent<StoredLogs>().logz[hit.transform.GetComponentInChildren<SubtitleManager>().thisIndex] = true;
		if (OptionsMenu.autoplay == 1) {
			GetComponent<StoredLogs>().CheckandPlay(hit.transform.GetComponentInChildren<SubtitleManager>().thisIndex);
		}
		hit.transform.GetComponentInChildren<ButtonDoor>().GetComponent<Renderer>().enabled = false;
		hit.transform.tag = "Untagged";
		hit.transform.GetComponent<Renderer>().enabled = false;
		hit.transform.gameObject.layer = 11;
		inventory.CheckLogs();
	}
	
	/// <summary>
	/// Steps a picture prop to its next image. The sound is off while Images advances, then audible
	/// for 0.5 seconds. Afterward, the material at images.ind gets the still texture for the
	/// current image with its offset reset.
	/// </summary>
	private IEnumerator picture() {
		busy = true;
		Images images = hit.transform.GetComponent<Images>();
		hit.transform.GetComponent<AudioSource>().enabled = false;
		yield return new WaitForSeconds(0.01f);
		images.enabled = true;
		images.Next();
		hit.transform.GetComponent<AudioSource>().mute = false;
		hit.transform.GetComponent<AudioSource>().enabled = true;
		yield return new WaitForSeconds(0.5f);
		hit.transform.GetComponent<AudioSource>().mute = true;
		images.enabled = false;
		hit.transform.GetComponent<Renderer>().materials[images.ind].mainTextureOffset = new Vector2(0,0);
		hit.transform.GetComponent<Renderer>().materials[images.ind].mainTexture = images.stay[images.currentImage];
		busy = false;
	}
	
	/// <summary>
	/// Same as picture, but the Images component and sound sit on a child of the hit object.
	/// </summary>
	private IEnumerator PictureFrame() {
		busy = true;
		Images images = hit.transform.GetComponentInChildren<Images>();
		images.enabled = true;
		images.Next();
		images.GetComponent<AudioSource>().mute = false;
		yield return new WaitForSeconds(0.5f);
		images.GetComponent<AudioSource>().mute = true;
		images.enabled = false;
		images.transform.GetComponent<Renderer>().materials[images.ind].mainTextureOffset = new Vector2(0,0);
		images.transform.GetComponent<Renderer>().materials[images.ind].mainTexture = images.stay[images.currentImage];
		busy = false;
	}
	
	/// <summary>
	/// Page object shown on screen for the open sheet or pamphlet page.
	/// </summary>
	private GameObject currentPaper;
	public bool hasSheet;
	/// <summary>
	/// World sheet last picked up; ReturnSheet tags it Interact again 0.1 seconds after closing.
	/// </summary>
	private GameObject tempSheet;
	
	/// <summary>
	/// Whether the weapon camera was on when a sheet or ball was taken, so that it can be turned
	/// back on.
	/// </summary>
	private bool isOut;
	
	/// <summary>
	/// Opens a readable sheet. pageNum 50 marks sheets not kept in StoredPages. Any other number is
	/// stored and the world sheet hidden, so only pageNum 50 sheets play their own pickup sound,
	/// since Play is skipped for the inactive object. The page object tweens up to scale 1, look
	/// and weapon stop, footsteps and ambient sound go quiet, and time nearly stops. Update then
	/// waits for a key and calls ReturnSheet.
	/// </summary>
	public void Sheet(GameObject paper) {
		busy = true;
		tempSheet = paper;
		tempSheet.transform.tag = "Untagged";
		if (tempSheet.GetComponent<ButtonDoor>().pageNum != 50) {
			GetComponent<StoredPages>().pages[tempSheet.GetComponent<ButtonDoor>().pageNum] = true;
			tempSheet.SetActive(false);
		}
		hasSheet = true;
		paper.transform.GetComponent<AudioSource>().pitch = 1f;
		if (paper.activeSelf) {
			paper.transform.GetComponent<AudioSource>().Play();
		}
		cam.GetComponent<vp_FPSCamera>().enabled = false;
		currentPaper = paper.transform.GetComponent<ButtonDoor>().door;
		currentPaper.SetActive(true);
		if (currentPaper.GetComponent<AudioSource>()) {
			currentPaper.GetComponent<AudioSource>().pitch = 1f;
			currentPaper.GetComponent<AudioSource>().Play();
		}
		TweenScale tween = currentPaper.GetComponent<TweenScale>();
		TweenScale.Begin(currentPaper, tween.duration, new Vector3(1f, 1f, 1f));
		shooter.CurrentWeapon.GetComponent<AudioSource>().volume = 0;
		cam.GetComponent<Blur>().enabled = true;
		weaponCamera.GetComponent<Blur>().enabled = true;
		theGame.GetComponent<Footsteps>().enabled = false;
		theGame.GetComponent<AudioSource>().volume = 0f;
		if (crosshair) {
			crosshair.GetComponent<GUITexture>().enabled = false;
		}
		cam.GetComponentInChildren<vp_FPSWeapon>().enabled = false;
		Time.timeScale = 0.00001f;
		isOut = shooter.weaponCamera.GetComponent<Camera>().enabled;
	}
	
	/// <summary>
	/// Shows page currentPage of the pamphlet. The world pamphlet is hidden and untagged, the
	/// previous page is shrunk and hidden, and the new page tweens up with the rest of the game
	/// frozen as for sheets. Update raises currentPage and checks it before calling this, so the
	/// index is in range there.
	/// </summary>
	public void Pamphlet() {
		busy = true;
		pamp.transform.tag = "Untagged";
		pamp.GetComponent<Collider>().enabled = false;
		pamp.GetComponent<Renderer>().enabled = false;
		pamp.GetComponentInChildren<TextMesh>().text = string.Empty;
		hasPamp = true;
		shooter.enabled = false;
		cam.GetComponent<vp_FPSCamera>().enabled = false;
		if (currentPaper) {
			currentPaper.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
			currentPaper.SetActive(false);
		}
		currentPaper = pampPages[currentPage];
		currentPaper.SetActive(true);
		pamp.GetComponent<AudioSource>().pitch = 1f;
		pamp.GetComponent<AudioSource>().Play();
		TweenScale tween = currentPaper.GetComponent<TweenScale>();
		TweenScale.Begin(currentPaper, tween.duration, new Vector3(1f, 1f, 1f));
		shooter.CurrentWeapon.GetComponent<AudioSource>().volume = 0;
		cam.GetComponent<Blur>().enabled = true;
		weaponCamera.GetComponent<Blur>().enabled = true;
		theGame.GetComponent<Footsteps>().enabled = false;
		theGame.GetComponent<AudioSource>().volume = 0f;
		if (crosshair) {
			crosshair.GetComponent<GUITexture>().enabled = false;
		}
		cam.GetComponentInChildren<vp_FPSWeapon>().enabled = false;
		Time.timeScale = 0.00001f;
	}
	
	/// <summary>
	/// Static; true while CompLock holds the view, and Update blocks pausing then.
	/// </summary>
	public static bool isPosLocked;
	
	/// <summary>
	/// Closes the pamphlet and goes back to page 0. Time.timeScale is restored before the
	/// 0.1-second wait, so the wait runs in normal time; the reading achievement is set after it.
	/// </summary>
	private IEnumerator ReturnPamp() {
		currentPage = 0;
		busy = false;
		hasPamp = false;
		shooter.enabled = true;
		shooter.SetState("Zoom", false);
		// Crouch is cleared only when crouch is not in toggle mode.
		if (OptionsMenu.toggleCrouch == 0) {
			shooter.SetState("Crouch", false);
		}
		paperOut.Play();
		cam.GetComponent<vp_FPSCamera>().enabled = true;
		cam.GetComponent<Blur>().enabled = false;
		weaponCamera.GetComponent<Blur>().enabled = false;
		shooter.CurrentWeapon.GetComponent<AudioSource>().volume = 1f;
		if (crosshair) {
			crosshair.GetComponent<GUITexture>().enabled = true;
		}
		theGame.GetComponent<Footsteps>().enabled = true;
		if (!inventory.show) {
			Cursor.lockState = CursorLockMode.Locked;
			Cursor.visible = false;
		}
		cam.GetComponentInChildren<vp_FPSWeapon>().enabled = true;
		Time.timeScale = 1f;
		currentPaper.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		currentPaper.SetActive(false);
		yield return new WaitForSeconds(0.1f);
		SteamManager.SetCheevo("cheev_read");
	}
	
	/// <summary>
	/// Closes a sheet and restores what Sheet turned off, including the weapon camera if it was on.
	/// The sheet is tagged Interact again after 0.1 seconds of normal time, so it can be read
	/// again.
	/// </summary>
	private IEnumerator ReturnSheet() {
		busy = false;
		hasSheet = false;
		shooter.enabled = true;
		shooter.SetState("Zoom", false);
		if (OptionsMenu.toggleCrouch == 0) {
			shooter.SetState("Crouch", false);
		}
		paperOut.Play();
		cam.GetComponent<vp_FPSCamera>().enabled = true;
		cam.GetComponent<Blur>().enabled = false;
		weaponCamera.GetComponent<Blur>().enabled = false;
		shooter.CurrentWeapon.GetComponent<AudioSource>().volume = 1f;
		if (crosshair) {
			crosshair.GetComponent<GUITexture>().enabled = true;
		}
		theGame.GetComponent<Footsteps>().enabled = true;
		if (!inventory.show) {
			Cursor.lockState = CursorLockMode.Locked;
			Cursor.visible = false;
		}
		cam.GetComponentInChildren<vp_FPSWeapon>().enabled = true;
		Time.timeScale = 1f;
		currentPaper.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		currentPaper.SetActive(false);
		if (isOut) { shooter.weaponCamera.GetComponent<Camera>().enabled = true; }
		yield return new WaitForSeconds(0.1f);
		tempSheet.transform.tag = "Interact";
	}
	
	/// <summary>
	/// All three cigarette sizes run the same Cig coroutine.
	/// </summary>
	private void FullCig() {
		StartCoroutine("Cig");
	}
	
	private void HalfCig() {
		StartCoroutine("Cig");
	}
	
	private void QuarterCig() {
		StartCoroutine("Cig");
	}
	
	/// <summary>
	/// Smokes a cigarette. The save helper records the pickup, a copy of ButtonDoor.door is
	/// attached to the camera, and the pickup is destroyed. After 0.8 seconds the player takes
	/// Hit2(180, true), and the achievement is checked then and again a second later while the
	/// smoke emits. The copy is removed 3 seconds after its sound stops.
	/// </summary>
	private IEnumerator Cig() {
		if (hit.transform.GetComponent<SaveHelper>()) {
			SaveHelper ts = hit.transform.GetComponent<SaveHelper>();
			ts.StartCoroutine(ts.typeID);
		} else {
			Debug.LogWarning("none");	
		}
		GameObject tempCig = hit.transform.GetComponent<ButtonDoor>().door;
		GameObject cig = Instantiate(tempCig, tempCig.transform.position, tempCig.transform.rotation) as GameObject;
		cig.transform.parent = cam.transform;
		
		Destroy (hit.transform.gameObject);
		cig.SetActive(true);
		cig.GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds(0.8f);
		shooter.GetComponent<Life>().Hit2(180f, true);
		if (playerLife.dead) {
			SteamManager.SetCheevo("cheev_cig");
		}
		cig.GetComponent<ParticleEmitter>().emit = true;
		yield return new WaitForSeconds(1f);
		if (playerLife.dead) {
			SteamManager.SetCheevo("cheev_cig");
		}
		if (cig) {
			cig.GetComponent<ParticleEmitter>().emit = false;
		}
		cig.GetComponent<AudioSource>().Stop();
		if (cig) {
			Destroy(cig, 3);
		}
	}
	
	/// <summary>
	/// Only while howDrunk is at most 60 is the bottle given 999 lives and its collider turned off.
	/// After 0.01 seconds, if hit still names an untouched Wine bottle, GetDrunk is restarted.
	/// Stopping the running copy first resets the recovery timer but keeps howDrunk.
	/// </summary>
	private IEnumerator Wine() {
		hit.transform.GetComponent<AudioSource>().pitch = 1f;
		if (howDrunk <= 60) {
			hit.transform.GetComponent<Life>().lives = 999;
			hit.transform.GetComponent<Collider>().enabled = false;	
		}
		yield return new WaitForSeconds(0.01f);
		if (hit.transform && hit.transform.tag == "Interact" && hit.transform.name == "Wine" && howDrunk <= 60) {
			StopCoroutine("GetDrunk");
			StartCoroutine("GetDrunk");
		}
		
	}
	
	/// <summary>
	/// Each drink adds one to howDrunk and removes the bottle. At 3 drinks motion blur starts at
	/// 0.4. At 5, weapon sounds get a low-pass filter and blur rises to 0.8. From 6 on, the
	/// achievement, a long camera shake and a 2500 Hz cutoff apply. Without a new drink, blur drops
	/// to 0.4 and the filters go off after 17 seconds, and 7 seconds later blur ends and the count
	/// returns to 0.
	/// </summary>
	IEnumerator GetDrunk() {
		howDrunk += 1;
		hit.transform.GetComponent<AudioSource>().Play();
		Destroy(hit.transform.GetComponent<Renderer>());
		// Destroy takes effect at the end of the frame, so index 0 here is still the bottle's own
		// renderer and index 1 is its child.
		hit.transform.GetComponentsInChildren<MeshRenderer>()[1].GetComponent<Renderer>().enabled = false;
		hit.transform.tag = "Untagged";
		Destroy(hit.transform.gameObject, 1f);
		if (hit.transform.GetComponent<SaveHelper>()) {
			SaveHelper ts = hit.transform.GetComponent<SaveHelper>();
			ts.StartCoroutine(ts.typeID);
		}
		if (howDrunk == 3) {
			cam.GetComponent<MotionBlur>().enabled = true;
			cam.GetComponent<MotionBlur>().blurAmount = 0.4f;
		}
		if (howDrunk == 5) {
			shooter.CurrentWeapon.GetComponent<AudioLowPassFilter>().enabled = true;
			weaponCamera.GetComponent<AudioLowPassFilter>().enabled = true;
			cam.GetComponent<MotionBlur>().blurAmount = 0.8f;
		}
		if (howDrunk >= 6) {
			SteamManager.SetCheevo("cheev_drunk");
			cam.GetComponent<vp_FPSCamera>().DoEarthQuake(0.025f, 0.025f, 15f, 0.1f, 0.1f);
			shooter.CurrentWeapon.GetComponent<AudioLowPassFilter>().cutoffFrequency = 2500f;
			weaponCamera.GetComponent<AudioLowPassFilter>().cutoffFrequency = 2500f;
		}
		yield return new WaitForSeconds(10f);
		yield return new WaitForSeconds(7f);
		cam.GetComponent<MotionBlur>().blurAmount = 0.4f;
		shooter.CurrentWeapon.GetComponent<AudioLowPassFilter>().cutoffFrequency = 5000f;
		shooter.CurrentWeapon.GetComponent<AudioLowPassFilter>().enabled = false;
		weaponCamera.GetComponent<AudioLowPassFilter>().cutoffFrequency = 5000f;
		weaponCamera.GetComponent<AudioLowPassFilter>().enabled = false;
		yield return new WaitForSeconds(7f);
		cam.GetComponent<MotionBlur>().enabled = false;
		howDrunk = 0;
	}
	
	/// <summary>
	/// Each soda adds 0.0002 to the static motorAdd. The can gets 999 lives and loses its collider
	/// at once. After 0.01 seconds, if it is still tagged Interact, it plays, is untagged and
	/// hidden, and is destroyed 0.5 seconds later. The untagging makes a second run for the same
	/// can skip that part.
	/// </summary>
	private IEnumerator Soda() {
		hit.transform.GetComponent<AudioSource>().pitch = 1;
		if (hit.transform.GetComponent<SaveHelper>()) {
			SaveHelper ts = hit.transform.GetComponent<SaveHelper>();
			ts.StartCoroutine(ts.typeID);
		}
		hit.transform.GetComponent<Life>().lives = 999;
		hit.transform.GetComponent<Collider>().enabled = false;
		InterAction.motorAdd += 0.0002f;
		yield return new WaitForSeconds(0.01f);
		if (hit.transform.tag == "Interact") {
			hit.transform.GetComponent<AudioSource>().Play();
			hit.transform.tag = "Untagged";
			MeshRenderer[] rend = hit.transform.GetComponentsInChildren<MeshRenderer>();
			foreach (MeshRenderer r in rend) {
				r.GetComponent<Renderer>().enabled = false;
			}
			Destroy(hit.transform.gameObject, 0.5f);
		}
	}
	
	/// <summary>
	/// Adds one life and hides the item. Going above 30 lives restarts the player's StartFart
	/// coroutine, so 30 going to 31 triggers it.
	/// </summary>
	private void Food() {
		if (hit.transform.GetComponent<SaveHelper>()) {
			SaveHelper ts = hit.transform.GetComponent<SaveHelper>();
			ts.StartCoroutine(ts.typeID);
		}
		hit.transform.GetComponent<AudioSource>().Play();
		hit.transform.tag = "Untagged";
		cam.transform.parent.GetComponent<Life>().lives += 1;
		MeshRenderer[] rend = hit.transform.GetComponentsInChildren<MeshRenderer>();
		foreach (MeshRenderer r in rend) {
			r.GetComponent<Renderer>().enabled = false;
		}
		Destroy(hit.transform.gameObject, 1f);
		if (cam.transform.parent.GetComponent<Life>().lives > 30f) {
			cam.transform.parent.GetComponent<Life>().StopCoroutine("StartFart");
			cam.transform.parent.GetComponent<Life>().StartCoroutine("StartFart");
		}
	}
	
	/// <summary>
	/// Burnt toast is handled exactly like toast.
	/// </summary>
	private void Burnt()
	{
		Toast();
	}
	
	/// <summary>
	/// Same life rule as Food, and it also removes the object named ToastSmoke.
	/// </summary>
	private void Toast() {
		if (hit.transform.GetComponent<SaveHelper>()) {
			SaveHelper ts = hit.transform.GetComponent<SaveHelper>();
			ts.StartCoroutine(ts.typeID);
		}
		hit.transform.GetComponent<Renderer>().enabled = false;
		hit.transform.GetComponent<AudioSource>().Play();
		hit.transform.tag = "Untagged";
		cam.transform.parent.GetComponent<Life>().lives += 1;
		if (cam.transform.parent.GetComponent<Life>().lives > 30f) {
			cam.transform.parent.GetComponent<Life>().StopCoroutine("StartFart");
			cam.transform.parent.GetComponent<Life>().StartCoroutine("StartFart");
		}
		Destroy(GameObject.Find("ToastSmoke"));
	}
	
	/// <summary>
	/// Adds only 0.05 life, and the threshold here is 20: 19.98 going to 20.03 triggers StartFart.
	/// The sound plays from the parent, because the can itself is deactivated.
	/// </summary>
	private void CanFood() {
		if (hit.transform.GetComponent<SaveHelper>()) {
			SaveHelper ts = hit.transform.GetComponent<SaveHelper>();
			ts.StartCoroutine(ts.typeID);
		}
		hit.transform.parent.GetComponent<AudioSource>().Play();
		cam.transform.parent.GetComponent<Life>().lives += 0.05f;
		hit.transform.gameObject.SetActive(false);
		
		if (cam.transform.parent.GetComponent<Life>().lives > 20f) {
			cam.transform.parent.GetComponent<Life>().StopCoroutine("StartFart");
			cam.transform.parent.GetComponent<Life>().StartCoroutine("StartFart");
		}
	}
	
	/// <summary>
	/// Opens the Datacube under the hit object. Update closes it when the look ray leaves.
	/// </summary>
	private void DataCube() {
		dataCube = hit.transform.GetComponentInChildren<Datacube>();
		dataCube.enabled = true;
		hasDataCube = true;
	}
	
	/// <summary>
	/// One-shot: plays the grate animation and clears the tag.
	/// </summary>
	private void Grate() {
		hit.transform.GetComponent<Animation>().Play();
		hit.transform.tag = "Untagged";
		hit.transform.GetComponent<AudioSource>().Play();
	}
	
	/// <summary>
	/// Shuts down a robot from a switch three levels below the robot root, where RobotAI and
	/// NavMeshAgent sit. The death is saved, the robot renamed DeadEnemy and its AI stopped.
	/// Material 3 of ButtonDoor.door is darkened, emission included, and the agent is slowed by 1.
	/// The agent and the robot's sound go to an added KillRobot component.
	/// </summary>
	private void Thing() {
		RobotAI rai = hit.transform.parent.transform.parent.transform.parent.GetComponent<RobotAI>();
		Color deadColor = new Color(0.068f, 0.068f, 0.068f, 1f);
		
		NavMeshAgent nav = hit.transform.parent.transform.parent.transform.parent.GetComponent<NavMeshAgent>();
		nav.GetComponent<Life>().SaveDeath();
		AudioSource rSound = hit.transform.parent.transform.parent.transform.parent.GetComponent<RobotAI>().thisSound;
		nav.GetComponentInChildren<AudioEchoFilter>().GetComponent<AudioSource>().Play();
		nav.transform.name = "DeadEnemy";
		Vector3 tempRot = new Vector3(180,0,0);
		nav.GetComponentInChildren<AudioEchoFilter>().transform.localEulerAngles = tempRot;
		rai.enabled = false;
		rai.StopAllCoroutines();
		hit.transform.tag = "Untagged";
		hit.transform.GetComponent<ButtonDoor>().door.transform.parent.GetComponent<Collider>().isTrigger = true;
		hit.transform.GetComponent<ButtonDoor>().door.GetComponent<Renderer>().materials[3].color = deadColor;
		hit.transform.GetComponent<ButtonDoor>().door.GetComponent<Renderer>().materials[3].SetColor("_EmissionColor", deadColor);
		hit.transform.GetComponent<AudioSource>().Play();
		hit.transform.GetComponent<Collider>().enabled = false;
		nav.speed -= 1f;
		hit.transform.parent.GetComponentInChildren<Animation>().enabled = false;
		if (nav.GetComponentInChildren<AudioDistortionFilter>()) {
			nav.GetComponentInChildren<AudioDistortionFilter>().GetComponent<AudioSource>().Stop();
		}
		nav.gameObject.AddComponent<KillRobot>();
		nav.GetComponent<KillRobot>().nav = nav;
		nav.GetComponent<KillRobot>().snd = rSound;
	}
	
	/// <summary>
	/// Same as Thing for a switch two levels below the robot. It also makes the sphere collider a
	/// trigger and, when SaveHelper.deadRobot is set, records the kill through SaveHelper.
	/// </summary>
	private void Thing2() {
		RobotAI rai = hit.transform.parent.transform.parent.GetComponent<RobotAI>();
		Color deadColor = new Color(0.068f, 0.068f, 0.068f, 1f);
		
		NavMeshAgent nav = rai.transform.GetComponent<NavMeshAgent>();
		nav.GetComponent<Life>().SaveDeath();
		AudioSource rSound = rai.thisSound;
		nav.GetComponentInChildren<AudioEchoFilter>().GetComponent<AudioSource>().Play();
		nav.transform.name = "DeadEnemy";
		Vector3 tempRot = new Vector3(180,0,0);
		nav.GetComponentInChildren<AudioEchoFilter>().transform.localEulerAngles = tempRot;
		rai.enabled = false;
		rai.StopAllCoroutines();
		hit.transform.tag = "Untagged";
		hit.transform.GetComponent<ButtonDoor>().door.transform.parent.GetComponent<Collider>().isTrigger = true;
		hit.transform.GetComponent<ButtonDoor>().door.transform.parent.GetComponentInChildren<SphereCollider>().isTrigger = true;
		hit.transform.GetComponent<ButtonDoor>().door.GetComponent<Renderer>().materials[3].color = deadColor;
		hit.transform.GetComponent<ButtonDoor>().door.GetComponent<Renderer>().materials[3].SetColor("_EmissionColor", deadColor);
		hit.transform.GetComponent<AudioSource>().Play();
		nav.speed -= 1f;
		hit.transform.parent.GetComponentInChildren<Animation>().enabled = false;
		if (nav.GetComponentInChildren<AudioDistortionFilter>()) {
			nav.GetComponentInChildren<AudioDistortionFilter>().GetComponent<AudioSource>().Stop();
		}
		nav.gameObject.AddComponent<KillRobot>();
		nav.GetComponent<KillRobot>().nav = nav;
		nav.GetComponent<KillRobot>().snd = rSound;
		if (rai.GetComponent<SaveHelper>() && rai.GetComponent<SaveHelper>().deadRobot) {
			SaveHelper ts = rai.GetComponent<SaveHelper>();
			ts.StartCoroutine("dontblow");
			ts.StartCoroutine(ts.typeID);
		}
	}
	
	/// <summary>
	/// Toggles GrateMove.move. The object stays usable only when canBack is set. Drawers are saved
	/// with DrawerSave, and other objects through their typeID coroutine.
	/// </summary>
	private void Great() {
		if (!hit.transform.GetComponent<GrateMove>().canBack) {
			hit.transform.tag = "Untagged";
		}
		hit.transform.GetComponent<AudioSource>().Play();
		hit.transform.GetComponent<GrateMove>().move = !(hit.transform.GetComponent<GrateMove>().move);
		if (hit.transform.GetComponent<SaveHelper>()) {
			SaveHelper ts = hit.transform.GetComponent<SaveHelper>();
			if (ts.typeID == "Drawer") {
				ts.DrawerSave();
			} else {
				ts.StartCoroutine(ts.typeID);	
			}
		}
	}
	
	/// <summary>
	/// Toggles the radio; starting it also sets full volume.
	/// </summary>
	private void Radio() {
		if (!hit.transform.GetComponent<AudioSource>().isPlaying) {
			hit.transform.GetComponent<AudioSource>().Play();
			hit.transform.GetComponent<AudioSource>().volume = 1f;
		} else {
			hit.transform.GetComponent<AudioSource>().Stop();
		}
	}
	
	private void Radio3() {
		if (!hit.transform.GetComponent<AudioSource>().isPlaying) {
			hit.transform.GetComponent<AudioSource>().Play();
		} else {
			hit.transform.GetComponent<AudioSource>().Stop();
		}
	}
	
	private void Artfact() {
		hit.transform.GetComponent<RadioThing>().DoThing();
	}
	
	/// <summary>
	/// Plays the switch sound and kills the ShooterAI under the linked door object, if there is
	/// one.
	/// </summary>
	private void DisableCamera() {
		hit.transform.GetComponent<AudioSource>().Play();
		GameObject door = hit.transform.GetComponent<ButtonDoor>().door;
		if (door.GetComponentInChildren<ShooterAI>()) {
			door.GetComponentInChildren<ShooterAI>().Die();
		}
	}
	
	/// <summary>
	/// Adds a Rigidbody with rotation frozen so the grate drops. It is renamed and untagged, so
	/// neither its name nor its tag leads back to this handler.
	/// </summary>
	private void FallGrate() {
		hit.transform.GetComponent<AudioSource>().Play();
		hit.transform.gameObject.AddComponent<Rigidbody>();
		hit.transform.GetComponent<Rigidbody>().freezeRotation = true;
		hit.transform.name = "__FallGreat";
		hit.transform.tag = "Untagged";
		if (hit.transform.GetComponent<SaveHelper>()) {
			SaveHelper ts = hit.transform.GetComponent<SaveHelper>();
			ts.StartCoroutine(ts.typeID);
		}
	}
	
	/// <summary>
	/// Destroys the linked door object, clears the tint on material 5, blackens material 3 and sets
	/// lives to 99.
	/// </summary>
	private void Shutdown() {
		hit.transform.GetComponent<AudioSource>().Play();
		Destroy(hit.transform.GetComponent<ButtonDoor>().door);
		hit.transform.GetComponent<Renderer>().materials[5].SetColor("_TintColor", Color.clear);
		hit.transform.GetComponent<Renderer>().materials[3].color = Color.black;
		hit.transform.tag = "Untagged";
		hit.transform.GetComponent<Life>().lives = 99;
	}
	
	/// <summary>
	/// Toggles the emitter and its sound. volume = 0.5 - volume flips between 0.5 and 0 as long as
	/// the volume starts at one of those values.
	/// </summary>
	private void Water() {
		busy = true;
		hit.transform.GetComponent<AudioSource>().Play();
		hit.transform.GetComponent<ButtonDoor>().door.GetComponent<ParticleEmitter>().emit = !hit.transform.GetComponent<ButtonDoor>().door.GetComponent<ParticleEmitter>().emit;
		if (hit.transform.GetComponent<ButtonDoor>().door.GetComponent<ParticleEmitter>().emit) {
			hit.transform.GetComponent<ButtonDoor>().door.GetComponent<AudioSource>().Play();
		} else {
			hit.transform.GetComponent<ButtonDoor>().door.GetComponent<AudioSource>().Stop();
		}
		hit.transform.GetComponent<ButtonDoor>().door.GetComponent<AudioSource>().volume = 0.5f - hit.transform.GetComponent<ButtonDoor>().door.GetComponent<AudioSource>().volume;
		busy = false;
	}
	
	/// <summary>
	/// Pushes the button 0.01 along z for 0.1 seconds. Its collider stays off until WaterFountain
	/// turns it back on 5 seconds later. Water starts only if it is not already flowing.
	/// </summary>
	private IEnumerator WaterFount() {
		busy = true;
		waterFountain = hit.transform;
		waterFountain.GetComponent<Collider>().enabled = false;
		Vector3 shit = Vector3.zero;
		shit.z = 0.01f;
		waterFountain.GetComponent<AudioSource>().Play();
		waterFountain.localPosition = shit;
		if (!waterFountain.GetComponent<ButtonDoor>().door.GetComponent<ParticleEmitter>().emit) {
			waterFountain.GetComponent<ButtonDoor>().door.GetComponent<ParticleEmitter>().emit = true;
			waterFountain.GetComponent<ButtonDoor>().door.GetComponent<AudioSource>().Play();
			StartCoroutine("WaterFountain", waterFountain);
		}
		yield return new WaitForSeconds(0.1f);
		waterFountain.localPosition = Vector3.zero;
		busy = false;
	}
	
	/// <summary>
	/// Stops the water 5 seconds after it starts and makes the button usable again.
	/// </summary>
	private IEnumerator WaterFountain(Transform fount) {
		yield return new WaitForSeconds(5f);
		fount.GetComponent<ButtonDoor>().door.GetComponent<ParticleEmitter>().emit = false;
		fount.GetComponent<ButtonDoor>().door.GetComponent<AudioSource>().Stop();
		fount.GetComponent<Collider>().enabled = true;
	}
	
	private void Toilet() {
		if (!hit.transform.GetComponent<AudioSource>().isPlaying) {
			hit.transform.GetComponent<AudioSource>().Play();
		}
	}
	
	/// <summary>
	/// Plays the dryer sound unless it is already playing, and always plays the animation.
	/// </summary>
	private void HandDryer() {
		if (!hit.transform.parent.GetComponent<AudioSource>().isPlaying) {
			hit.transform.parent.GetComponent<AudioSource>().Play();
		}
		hit.transform.parent.GetComponent<Animation>().Play();
	}
	
	/// <summary>
	/// Velocity change of 2 units per second along the camera-to-chair direction, whatever the
	/// chair's mass.
	/// </summary>
	private void Chair() {
		Vector3 offset = hit.transform.position - cam.transform.position;
		hit.transform.GetComponent<Rigidbody>().AddForceAtPosition(offset.normalized * 2f, cam.transform.position, ForceMode.VelocityChange);
	}
	
	/// <summary>
	/// The force grows with distance: a chair 1.5 units away gets a force of 60, applied at the hit
	/// point. The parent is then told to save through ChairSave.
	/// </summary>
	private void OfficeChair() {
		Vector3 offset = hit.transform.position - cam.transform.position;
		Vector3 force = offset * 40;
		hit.transform.GetComponent<Rigidbody>().AddForceAtPosition(force, hit.point);
		hit.transform.SendMessage("ChairSave");
	}
	
	/// <summary>
	/// Toggles the locker rotation. Under AuxPower it also updates the count with CalcNum(true),
	/// and any UnparentMe layer coroutine is restarted.
	/// </summary>
	private void Locker() {
		hit.transform.GetComponent<AudioSource>().Play();
		hit.transform.GetComponent<GrateMove>().goRotate = !hit.transform.GetComponent<GrateMove>().goRotate;
		if (hit.transform.parent && hit.transform.parent.name == "AuxPower") {
			hit.transform.parent.GetComponentInChildren<AuxPowerReset>().CalcNum(true);
		}
		if (hit.transform.GetComponent<UnparentMe>()) {
			hit.transform.GetComponent<UnparentMe>().StopCoroutine("ChangeLayerThing");
			hit.transform.GetComponent<UnparentMe>().StartCoroutine("ChangeLayerThing");
		}
	}
	
	/// <summary>
	/// Flips the ScaleBounce direction on the linked door object and presses the button in 0.1
	/// along z for 0.1 seconds.
	/// </summary>
	private IEnumerator Computer() {
		busy = true;
		Vector3 tpos = Vector3.zero;
		hit.transform.GetComponent<ButtonDoor>().door.GetComponent<ScaleBounce>().direction = !hit.transform.GetComponent<ButtonDoor>().door.GetComponent<ScaleBounce>().direction;
		tpos.z = -0.1f;
		hit.transform.localPosition = tpos;
		hit.transform.GetComponent<AudioSource>().Play();
		hit.transform.GetComponent<ButtonDoor>().door.transform.parent.GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds(0.1f);
		hit.transform.localPosition = Vector3.zero;
		busy = false;
	}
	
	/// <summary>
	/// The button stays pressed and its collider off, so it counts once through CalcNum(false).
	/// </summary>
	private void AuxButton() {
		Vector3 tpos = Vector3.zero;
		tpos.z = -0.2f;
		hit.transform.GetComponent<AudioSource>().Play();
		hit.transform.localPosition = tpos;
		hit.transform.GetComponent<Collider>().enabled = false;
		hit.transform.parent.GetComponentInChildren<AuxPowerReset>().CalcNum(false);
	}
	
	/// <summary>
	/// Pressing this calls ResetNum on its own AuxPowerReset, then the button springs back after
	/// 0.1 seconds.
	/// </summary>
	private IEnumerator AuxButtonReset() {
		busy = true;
		Vector3 tpos = Vector3.zero;
		tpos.z = -0.2f;
		hit.transform.GetComponent<AudioSource>().Play();
		hit.transform.localPosition = tpos;
		hit.transform.GetComponent<AuxPowerReset>().ResetNum();
		yield return new WaitForSeconds(0.1f);
		hit.transform.localPosition = Vector3.zero;
		busy = false;
	}
	
	/// <summary>
	/// Toggles the linked object between black and the name StoveTop, and red and the name
	/// FanModel, then lets Stove.Check read the new state.
	/// </summary>
	private IEnumerator StoveButton() {
		busy = true;
		Vector3 tpos = Vector3.zero;
		tpos.y = -0.05f;
		hit.transform.localPosition = tpos;
		if (hit.transform.GetComponent<ButtonDoor>().door.GetComponent<Renderer>().material.color != Color.black) {
			hit.transform.GetComponent<ButtonDoor>().door.GetComponent<Renderer>().material.color = Color.black;
			hit.transform.GetComponent<ButtonDoor>().door.name = "StoveTop";
		} else {
			hit.transform.GetComponent<ButtonDoor>().door.GetComponent<Renderer>().material.color = Color.red;
			hit.transform.GetComponent<ButtonDoor>().door.name = "FanModel";
		}
		hit.transform.parent.GetComponent<Stove>().Check();
		hit.transform.parent.transform.parent.GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds(0.1f);
		hit.transform.localPosition = Vector3.zero;
		busy = false;
	}
	
	/// <summary>
	/// Toggles rotation and flips the active state of door and door2 independently.
	/// </summary>
	private void Shower() {
		hit.transform.GetComponent<RotateAnimate>().canRotate	= !hit.transform.GetComponent<RotateAnimate>().canRotate;
		hit.transform.GetComponent<AudioSource>().Play();
		hit.transform.GetComponent<ButtonDoor>().door.SetActive(!hit.transform.GetComponent<ButtonDoor>().door.activeSelf);
		hit.transform.GetComponent<ButtonDoor>().door2.SetActive(!hit.transform.GetComponent<ButtonDoor>().door2.activeSelf);
	}
	
	/// <summary>
	/// Using a top part that can rotate blocks the other part, and using a non-top part that cannot
	/// rotate frees the other part. canRotate is then flipped and ToiletSave is broadcast under the
	/// seat's parent.
	/// </summary>
	private void Seat() {
		RotateAnimate seat = hit.transform.parent.GetComponent<RotateAnimate>();
		if (seat.isTop && seat.canRotate) {
			seat.other.canRotate = false;
		} if (!seat.isTop && !seat.canRotate) {
			seat.other.canRotate = true;
		}
		seat.canRotate = !seat.canRotate;
		hit.transform.GetComponent<AudioSource>().Play();
		seat.transform.parent.BroadcastMessage("ToiletSave");
	}
	
	/// <summary>
	/// Plays the flush sound and particles, and pushes the handle down 0.7 for 0.1 seconds.
	/// </summary>
	private IEnumerator NewToilet() {
		busy = true;
		hit.transform.GetComponent<ButtonDoor>().door.GetComponent<AudioSource>().Play();
		hit.transform.GetComponent<ButtonDoor>().door.GetComponent<ParticleSystem>().Play();
		Vector3 shit = Vector3.zero;
		shit.y = -0.7f;
		hit.transform.GetComponent<AudioSource>().Play();
		hit.transform.localPosition = shit;
		yield return new WaitForSeconds(0.1f);
		hit.transform.localPosition = Vector3.zero;
		busy = false;
	}
	
	private IEnumerator BlankButton() {
		busy = true;
		Vector3 tpos = Vector3.zero;
		tpos.z = -0.1f;
		hit.transform.GetComponent<AudioSource>().Play();
		hit.transform.localPosition = tpos;
		yield return new WaitForSeconds(0.1f);
		hit.transform.localPosition = Vector3.zero;
		busy = false;
	}
	
	/// <summary>
	/// Dispenses while numSodas is above 1: with 3, two presses give sodas (3 to 2 to 1) and the
	/// third shows Sold out and untags the button. Each copy drops its SaveHelper, takes the
	/// button's colour (or newColor when isLocked) and the template's position and scale, and is
	/// named Soda so using it runs Soda. It expires after 60 seconds and is activated only after
	/// all this is set.
	/// </summary>
	private IEnumerator Vending() {
		busy = true;
		Vector3 tpos = Vector3.zero;
		tpos.z = -0.15f;
		hit.transform.GetComponent<AudioSource>().Play();
		hit.transform.localPosition = tpos;
		if (hit.transform.GetComponent<ButtonDoor>().numSodas > 1) {
			hit.transform.GetComponent<ButtonDoor>().numSodas -= 1;
			GameObject go = Instantiate(hit.transform.GetComponent<ButtonDoor>().door);
			Destroy(go.GetComponent<SaveHelper>());
			go.transform.GetComponent<Renderer>().materials[2].color = hit.transform.GetComponent<Renderer>().material.color;
			go.transform.position = hit.transform.GetComponent<ButtonDoor>().door.transform.position;
			go.transform.localScale = hit.transform.GetComponent<ButtonDoor>().door.transform.lossyScale;
			go.transform.name = "Soda";
			if (hit.transform.GetComponent<ButtonDoor>().isLocked) {
				go.transform.GetComponent<Renderer>().materials[2].color = hit.transform.GetComponent<ButtonDoor>().newColor;
			}
			yield return new WaitForSeconds(0.1f);
			hit.transform.localPosition = Vector3.zero;
			busy = false;
			Destroy(go, 60f);
			go.SetActive(true);
		} else {
			yield return new WaitForSeconds(0.1f);
			hit.transform.GetComponentInChildren<TextMesh>().text = "Sold out";
			hit.transform.GetComponentInChildren<TextMesh>().transform.localScale = new Vector3(11f, 11f, 11f);
			hit.transform.tag = "Untagged";
			hit.transform.localPosition = Vector3.zero;
			busy = false;
		}
	}
	
	/// <summary>
	/// Toggles the first child light; its renderer turns gray with a black rim when off, and white
	/// when on.
	/// </summary>
	private void Lamp() {
		if (hit.transform.GetComponent<AudioSource>()) {
			hit.transform.GetComponent<AudioSource>().Play();
		}
		Light swag = hit.transform.GetComponentInChildren<Light>();
		swag.enabled = !swag.enabled;
		if (!swag.enabled) {
			swag.GetComponent<Renderer>().material.color = Color.gray;
			swag.GetComponent<Renderer>().material.SetColor("_RimColor", Color.black);
		} else {
			swag.GetComponent<Renderer>().material.color = Color.white;
			swag.GetComponent<Renderer>().material.SetColor("_RimColor", Color.white);
		}
	}
	
	/// <summary>
	/// After the 0.1-second press, nothing happens until AuxPowerReset.surveyFinished. If the pod
	/// is home and door2 has a Life, the pod is dropped: AI and agent off, physics on, collider
	/// off, status Deployed, printouts swapped, parachute shown, and the pod moved to height 11.2.
	/// Otherwise the pod is told to go home.
	/// </summary>
	private IEnumerator SurveyDeploy() {
		busy = true;
		hit.transform.GetComponent<AudioSource>().Play();
		Vector3 shit = Vector3.zero;
		shit.z = -0.1f;
		hit.transform.localPosition = shit;
		yield return new WaitForSeconds(0.1f);
		hit.transform.localPosition = Vector3.zero;
		if (AuxPowerReset.surveyFinished) {
			if (SurveyPod.isHome && hit.transform.GetComponent<ButtonDoor>().door2.GetComponent<Life>()) {
				SurveyPod.isHome = false;
				hit.transform.GetComponent<ButtonDoor>().door2.GetComponent<SurveyPod>().enabled = false;
				hit.transform.GetComponent<ButtonDoor>().door2.GetComponent<NavMeshAgent>().enabled = false;
				hit.transform.GetComponent<ButtonDoor>().door2.GetComponent<Rigidbody>().isKinematic = false;
				hit.transform.GetComponent<ButtonDoor>().door2.GetComponent<Rigidbody>().useGravity = true;
				hit.transform.GetComponent<ButtonDoor>().door2.GetComponent<Collider>().enabled = false;
				hit.transform.GetComponent<ButtonDoor>().door2.GetComponent<SurveyPod>().status.text = "Deployed";
				hit.transform.GetComponent<ButtonDoor>().door2.GetComponent<SurveyPod>().printOut.SetActive(false);
				hit.transform.GetComponent<ButtonDoor>().door2.GetComponent<SurveyPod>().printOut2.SetActive(true);
				hit.transform.GetComponent<ButtonDoor>().door2.GetComponent<SurveyPod>().status.characterSize = 0.0035f;
				GameObject parachute = GameObject.Find("Parachute");
				parachute.GetComponent<Renderer>().enabled = true;
				parachute.transform.parent.GetComponentsInChildren<LineRenderer>(true)[0].gameObject.SetActive(false);
				Vector3 newPos = hit.transform.GetComponent<ButtonDoor>().door2.transform.position;
				newPos.y = 11.2f;
				hit.transform.GetComponent<ButtonDoor>().door2.transform.position = newPos;
			} else {
				hit.transform.GetComponent<ButtonDoor>().door2.GetComponent<SurveyPod>().onPatrol = false;
				hit.transform.GetComponent<ButtonDoor>().door2.GetComponent<SurveyPod>().onHome = true;
			}
		}
		busy = false;
	}
	
	/// <summary>
	/// Sends the pod home, but only after the survey is finished and while it is away.
	/// </summary>
	private IEnumerator SurveyHome() {
		busy = true;
		hit.transform.GetComponent<AudioSource>().Play();
		Vector3 shit = Vector3.zero;
		shit.z = -0.1f;
		hit.transform.localPosition = shit;
		yield return new WaitForSeconds(0.1f);
		hit.transform.localPosition = Vector3.zero;
		if (AuxPowerReset.surveyFinished && !SurveyPod.isHome) {
			hit.transform.GetComponent<ButtonDoor>().door.GetComponent<SurveyPod>().onPatrol = false;
			hit.transform.GetComponent<ButtonDoor>().door.GetComponent<SurveyPod>().onHome = true;
		}
		busy = false;
	}
	
	/// <summary>
	/// Puts the pod on patrol once the survey is finished.
	/// </summary>
	private IEnumerator SurveyPatrol() {
		busy = true;
		hit.transform.GetComponent<AudioSource>().Play();
		Vector3 shit = Vector3.zero;
		shit.z = -0.1f;
		hit.transform.localPosition = shit;
		yield return new WaitForSeconds(0.1f);
		hit.transform.localPosition = Vector3.zero;
		if (AuxPowerReset.surveyFinished) {
			hit.transform.GetComponent<ButtonDoor>().door.GetComponent<SurveyPod>().onHome = false;
			hit.transform.GetComponent<ButtonDoor>().door.GetComponent<SurveyPod>().onPatrol = true;
		}
		busy = false;
	}
	
	/// <summary>
	/// Pulling the wrong fuse pushes its holder out 0.3, then after 0.05 seconds spins it at random
	/// and lets it fall. The light flicker stops, and the RealFuse slot opens if the real fuse is
	/// already held.
	/// </summary>
	private IEnumerator WrongFuse() {
		busy = true;
		hit.transform.GetComponent<AudioSource>().Play();
		Vector3 shit = hit.transform.parent.localPosition;
		shit.z += 0.3f;
		hit.transform.parent.localPosition = shit;
		yield return new WaitForSeconds(0.05f);
		hit.transform.parent.localRotation = UnityEngine.Random.rotation;
		GetComponent<LightManager>().StopCoroutine("Flicker");
		GetComponent<LightManager>().StopCoroutine("StartFlicker");
		hit.transform.GetComponent<Rigidbody>().useGravity = true;
		hit.transform.GetComponent<Rigidbody>().isKinematic = false;
		hit.transform.tag = "Untagged";
		canFuse = true;
		if (hasFuse && canFuse) {
			GameObject.Find("RealFuse").transform.GetComponent<Collider>().enabled = true;
		}
		busy = false;
	}
	
	private bool canFuse;
	private bool hasFuse;
	
	/// <summary>
	/// Collects the fuse: the prop is hidden, StoredItems slot 4 and the save flag are set, and the
	/// RealFuse slot becomes usable.
	/// </summary>
	public void Fuse() {
		if (GameObject.Find("Fuse")) {
			GameObject.Find("Fuse").GetComponent<Collider>().enabled = false;
			GameObject.Find("Fuse").GetComponent<Renderer>().enabled = false;
		}
		hasFuse = true;
		GetComponent<StoredItems>().items[4] = true;
		GetComponent<SaveGame>().hasFuse = true;
		GameObject.Find("RealFuse").transform.GetComponent<Collider>().enabled = true;
	}
	
	private void ItemTest() {
		GetComponent<StoredItems>().items[1] = true;
	}
	
	/// <summary>
	/// Installs the fuse. Lights come on, power outages can happen again, and slot 4 is cleared.
	/// The fuse's inventory button is deleted 0.1 seconds later, and the LightTrigger object is
	/// removed.
	/// </summary>
	private void RealFuse() {
		hit.transform.GetComponent<Renderer>().enabled = true;
		hit.transform.tag = "Untagged";
		GetComponent<LightManager>().StopCoroutine("Flicker");
		GetComponent<LightManager>().StopCoroutine("StartFlicker");
		GetComponent<LightManager>().TurnOn();
		GetComponent<LightManager>().canPowerOutage = true;
		GetComponent<SaveGame>().fuseFinished = true;
		GetComponent<StoredItems>().items[4] = false;
		Invoke("DeleteFuse", 0.1f);
		if (GameObject.Find("LightTrigger")) {
			GameObject destroyBonk = GameObject.Find("LightTrigger");
			Destroy(destroyBonk);
		}
	}
	
	/// <summary>
	/// Reaches the same end state as RealFuse without a hit, also hiding the pickup and resetting
	/// the fuse box rotation; the debug U key uses it.
	/// </summary>
	public void FuseLightFinished() {
		GameObject.Find("RealFuse").transform.GetComponent<Collider>().enabled = false;
		GameObject.Find("RealFuse").transform.GetComponent<Renderer>().enabled = true;
		if (GameObject.Find("Fuse")) {
			GameObject.Find("Fuse").SetActive(false);
		}
		GetComponent<LightManager>().StopCoroutine("Flicker");
		GetComponent<LightManager>().StopCoroutine("StartFlicker");
		GetComponent<LightManager>().TurnOn();
		GetComponent<LightManager>().canPowerOutage = true;
		GetComponent<StoredItems>().items[4] = false;
		Invoke("DeleteFuse", 0.1f);
		GetComponent<SaveGame>().fuseFinished = true;
		if (GameObject.Find("LightTrigger")) {
			GameObject destroyBonk = GameObject.Find("LightTrigger");
			Destroy(destroyBonk);
		}
		GameObject.Find("FuseBox").GetComponentInChildren<GrateMove>().SendMessage("ResetRotate");
	}
	
	private void DeleteFuse() {
		GameObject.Find("5Fuse").SendMessage("DeleteButton");
	}
	
	/// <summary>
	/// Toggles rotation on the parent's MoveRotateScale if there is one, otherwise on its own.
	/// Objects with a ButtonDoor become one-shot.
	/// </summary>
	private void MedLocker() {
		if (hit.transform.parent.GetComponent<MoveRotateScale>()) {
			hit.transform.parent.GetComponent<MoveRotateScale>().rotate = !hit.transform.parent.GetComponent<MoveRotateScale>().rotate;
		} else {
			hit.transform.GetComponent<MoveRotateScale>().rotate = !hit.transform.GetComponent<MoveRotateScale>().rotate;
		}
		if (hit.transform.GetComponent<ButtonDoor>()) {
			hit.transform.tag = "Untagged";
		}
		hit.transform.GetComponent<AudioSource>().Play();
	}
	
	/// <summary>
	/// Takes the ramen into StoredItems slot 1 and makes the boiling pot usable.
	/// </summary>
	private void Ramen() {
		GameObject ramen = GameObject.Find("Ramen");
		ramen.GetComponent<Renderer>().enabled = false;
		ramen.GetComponent<Collider>().enabled = false;
		GetComponent<StoredItems>().items[1] = true;
		GameObject.Find("PotBoiling").GetComponent<Collider>().enabled = true;
	}
	
	/// <summary>
	/// Uses up slot 1 and shows the linked object.
	/// </summary>
	private void PotBoiling() {
		GetComponent<StoredItems>().items[1] = false;
		hit.transform.GetComponent<ButtonDoor>().door.GetComponent<Renderer>().enabled = true;
	}
	
	/// <summary>
	/// Toggles the screen object and matches the material colour, sound and first child light,
	/// including inactive ones, to its new state.
	/// </summary>
	private void CRT() {
		hit.transform.GetComponent<ButtonDoor>().door.SetActive(!hit.transform.GetComponent<ButtonDoor>().door.activeSelf);
		if (!hit.transform.GetComponent<ButtonDoor>().door.activeSelf) {
			hit.transform.GetComponent<Renderer>().materials[0].color = Color.black;
			hit.transform.GetComponent<AudioSource>().mute = true;
			hit.transform.GetComponentsInChildren<Light>(true)[0].gameObject.SetActive(false);
		} else {
			hit.transform.GetComponent<Renderer>().materials[0].color = Color.white;
			hit.transform.GetComponent<AudioSource>().mute = false;
			hit.transform.GetComponentsInChildren<Light>(true)[0].gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Starts the arcade game. The cabinet is untagged, and TurnOnGun(false) is called unless
	/// dontFire is set. Frames are capped at 60 (Start sets 144), and the player is placed at
	/// arcadePos facing (180, 30) with fov 38. Difficulty 2, 1 and 0 or below give zambieCount 15,
	/// 10 or 5 and kinghp 25, 15 or 5. An active crown adds 10 and 5, so difficulty 1 with the
	/// crown gives 20 and 20.
	/// </summary>
	private IEnumerator ArcadeCabinet() {
		arcade.wantsToPlay = true;
		hit.transform.tag = "Untagged";
		ExtensionMethods.PlayOneShit(hit.transform.GetComponent<AudioSource>(), hit.transform.GetComponent<ButtonDoor>().otherClip, AudioListener.volume, 0f);
		yield return new WaitForSeconds(0.01f);
		if (!shooter.dontFire) { shooter.TurnOnGun(false); }
		arcade.isPlaying = true;
		Application.targetFrameRate = 60;
		arcade.man.transform.position = new Vector3(0f, -50000f, 0f);
		Camera.main.GetComponent<vp_FPSCamera>().SetAngle(180f, 30f);
		Camera.main.fieldOfView = 38f;
		cam.transform.parent.transform.position = arcadePos;
		arcade.yourScore.text = string.Empty;
		arcade.gameText.text = string.Empty;
		arcade.thisText.color = Color.clear;
		arcade.wave = 0;
		if (Options.difficulty == 2f) {
			arcade.zambieCount = 15f;
			arcade.kinghp = 25;
		} else if (Options.difficulty == 1f) {
			arcade.zambieCount = 10f;
			arcade.kinghp = 15;
		} else if (Options.difficulty <= 0f) {
			arcade.zambieCount = 5f;
			arcade.kinghp = 5;
		}
		if (arcade.crown.activeSelf) {
			arcade.zambieCount += 10f;
			arcade.kinghp += 5;
		}
		arcade.SpawnZambies();
		arcade.SpawnTrees();
		arcade.timeBeaten = Time.time;
	}
	
	/// <summary>
	/// Holds the player in the arcade pose: state reset, standing, fov 38, at arcadePos.
	/// </summary>
	public void LockPos() {
		shooter.ResetState();
		shooter.SetState("Crouch", false);
		cam.fieldOfView = 38f;
		cam.transform.parent.transform.position = arcadePos;
	}
	
	/// <summary>
	/// Holds the player at pos with a narrow fov of 14; CompLock calls it every frame.
	/// </summary>
	public void LockPos2(Vector3 pos, GameObject go) {
		shooter.ResetState();
		shooter.SetState("Crouch", false);
		cam.fieldOfView = 14f;
		cam.transform.parent.transform.position = pos;
	}
	
	/// <summary>
	/// Locks the view at ButtonDoor.lockPos every frame until Escape is pressed. The object's
	/// collider is off in the meantime so it cannot be used again, and isPosLocked is cleared 0.1
	/// seconds after the release.
	/// </summary>
	private IEnumerator CompLock() {
		isPosLocked = true;
		bool locked = true;
		GameObject go = hit.transform.gameObject;
		Vector3 pos = hit.transform.GetComponent<ButtonDoor>().lockPos.position;
		go.GetComponent<Collider>().enabled = false;
		while (locked) {
			LockPos2(pos, go);
			if (Input.GetKeyDown(KeyCode.Escape)) {
				locked = false;
			}
			yield return null;
		}
		yield return new WaitForSeconds(0.1f);
		go.GetComponent<Collider>().enabled = true;
		isPosLocked = false;
	}
	
	/// <summary>
	/// Opens the briefcase once and stops its chime.
	/// </summary>
	private void Briefcase() {
		hit.transform.tag = "Untagged";
		hit.transform.parent.GetComponent<Animation>().Play();
		hit.transform.GetComponent<AudioSource>().Play();
		hit.transform.parent.Find("Chime").GetComponent<AudioSource>().Stop();
	}
	
	/// <summary>
	/// Runs when the player leaves the shuttle. The lights swap, and the dock light goes off unless
	/// a flashlight is saved. The briefcase opens and goes quiet, the bay ghost is removed, the
	/// door animates, and TurnDown opens the door and engine low-pass filters. The player is
	/// unparented from the shuttle and the wider DoLayerCull set is applied. The door sound plays
	/// only more than 4 seconds after load.
	/// </summary>
	public void BusDoor() {
		shuttleLights.SetActive(false);
		shuttleBulb.enabled = true;
		if (!GetComponent<SaveGame>().hasFlashlight) {
			dockLight.enabled = false;
		}
		outBus = true;
		playerLife.transform.Find("AmbientDust").gameObject.layer = 0;
		playerLife.transform.Find("AmbientDust").GetComponent<ParticleSystem>().Play();
		GameObject busDoor = GameObject.Find("BusDoor");
		GameObject shipEngine = GameObject.Find("ShipEngine");
		GameObject.Find("Dome2").layer = 1;
		busDoor.transform.parent.Find("Briefcase").GetComponent<Animation>().Play();
		busDoor.transform.parent.Find("Briefcase").Find("Briefcase").tag = "Untagged";
		busDoor.transform.parent.Find("Briefcase").Find("Chime").GetComponent<AudioSource>().Stop();
		if (Time.timeSinceLevelLoad > 4f) {
			busDoor.GetComponent<AudioSource>().Play();
		}
		Destroy(GameObject.Find("GhostAstronautBay").transform.parent.gameObject);
		ambientDust2.Play();
		busDoor.GetComponent<Collider>().enabled = false;
		busDoor.GetComponent<ButtonDoor>().door2.GetComponent<Animation>().Play();
		busDoor.transform.tag = "Untagged";
		// The door filter starts at 3250 here, so TurnDown's loop ends at once for it and leaves
		// it enabled.
		busDoor.transform.GetComponent<ButtonDoor>().door.GetComponent<AudioLowPassFilter>().cutoffFrequency = 3250f;
		StartCoroutine("TurnDown", busDoor.transform.GetComponent<ButtonDoor>().door.GetComponent<AudioLowPassFilter>());
		StartCoroutine("TurnDown", shipEngine.GetComponent<AudioLowPassFilter>());
		Camera.main.transform.parent.transform.parent = null;
		Invoke("TurnOffDockAstronaut", 5f);
		DoLayerCull();
	}
	
	/// <summary>
	/// Hides the dock figure; crazyWhite appears only more than 15 seconds after load.
	/// </summary>
	private void TurnOffDockAstronaut() {
		GameObject.Find("DockLook").SetActive(false);
		if (Time.timeSinceLevelLoad > 15f) {
			Instantiate(crazyWhite);
		}
	}
	
	/// <summary>
	/// Raises the cutoff by 2000 Hz per second until it reaches 3250; starting from 75 this takes
	/// about 1.6 seconds. Only a filter that started at exactly 75 is switched off afterward.
	/// </summary>
	private IEnumerator TurnDown(AudioLowPassFilter lowPass) {
		bool cut = false;
		if (lowPass.cutoffFrequency == 75f) {
			cut = true;
		}
		while (lowPass.cutoffFrequency < 3250f) {
			lowPass.cutoffFrequency += 2000f * Time.deltaTime;
			yield return null;
		}
		if (cut) {
			lowPass.enabled = false;
		}
	}
	
	/// <summary>
	/// Opening the laptop tags its parent Interact; closing it untags the parent and clears any
	/// cheat entry.
	/// </summary>
	private void Laptop() {
		hit.transform.GetComponent<MoveRotateScale>().rotate = !hit.transform.GetComponent<MoveRotateScale>().rotate;
		CheatCodes cheats = GetComponentInChildren<CheatCodes>();
		if (hit.transform.GetComponent<MoveRotateScale>().rotate) {
			hit.transform.parent.tag = "Interact";
		} else {
			hit.transform.parent.tag = "Untagged";
			cheats.isEntering = false;
			cheats.currentCheat = string.Empty;
			cheats.outputText.text = string.Empty;
		}
	}
	
	/// <summary>
	/// After 0.01 seconds, toggles cheat entry and freezes look, weapon and time at 0.0001. It
	/// waits until CheatCodes clears isEntering, then restores play.
	/// </summary>
	private IEnumerator CheatLaptop() {
		yield return new WaitForSeconds(0.01f);
		CheatCodes ccheat = GetComponentInChildren<CheatCodes>();
		ccheat.isEntering = !ccheat.isEntering;
		busy = true;
		shooter.ResetState();
		cam.GetComponent<vp_FPSCamera>().enabled = false;
		if (crosshair) {
			crosshair.GetComponent<GUITexture>().enabled = false;
		}
		cam.GetComponentInChildren<vp_FPSWeapon>().enabled = false;
		Time.timeScale = 0.0001f;
		ccheat.currentCheat = string.Empty;
		ccheat.outputText.text = string.Empty;
		while (ccheat.isEntering) {
			yield return null;
		}
		busy = false;
		Time.timeScale = 1f;
		cam.GetComponent<vp_FPSCamera>().enabled = true;
		if (crosshair) {
			crosshair.GetComponent<GUITexture>().enabled = true;
		}
		cam.GetComponentInChildren<vp_FPSWeapon>().enabled = true;
	}
	
	/// <summary>
	/// Hands the player the ball, putting the gun away if its camera was on. Waits until the ball
	/// is let go and dontHit is clear, then restores the weapon and clears busy. The ball becomes
	/// usable again half a second later.
	/// </summary>
	private IEnumerator Basketball() {
		isOut = weaponCamera.GetComponent<Camera>().enabled;
		if (isOut) {
			shooter.TurnOnGun(false);
		}
		bball = cam.GetComponent<Basketball>();
		bball.ball.tag = "Untagged";
		bball.ballHolder.gameObject.layer = 0;
		bball.ballHolder.transform.parent.gameObject.SetActive(true);
		bball.ballHolder.enabled = true;
		bball.hasBall = true;
		hit.transform.GetComponent<Renderer>().enabled = false;
		hit.transform.GetComponent<AudioSource>().mute = true;
		shooter.ball = true;
		while (bball.hasBall || playerLife.dontHit) {
			yield return null;
		}
		shooter.ball = false;
		busy = false;
		cam.GetComponentInChildren<vp_FPSWeapon>().enabled = true;
		yield return new WaitForSeconds(0.5f);
		bball.ball.tag = "Interact";
	}
	
	private void Enemy() {
		hit.transform.parent.GetComponent<CleanRobot>().GoPatrol();
	}
	
	/// <summary>
	/// Breaks the floating object. The root's sound stops and a white flash spawns. Every Rigidbody
	/// under the root falls free with an upward force of 5 and loses its spin and tag, so each one
	/// needs a Collider and RotateRound.
	/// </summary>
	private void Piece() {
		hit.transform.root.GetComponentInChildren<AudioSource>().Stop();
		Instantiate(crazyWhite);
		Rigidbody[] all = hit.transform.root.GetComponentsInChildren<Rigidbody>();
		foreach (Rigidbody r in all) {
			r.isKinematic = false;
			r.GetComponent<Collider>().isTrigger = false;
			r.GetComponent<RotateRound>().enabled = false;
			r.transform.tag = "Untagged";
			r.AddForce(Vector3.up * 5);
		}
		if (hit.transform.root.GetComponent<SaveHelper>()) {
			SaveHelper ts = hit.transform.root.GetComponent<SaveHelper>();
			ts.StartCoroutine(ts.typeID);
		}
	}
	
	/// <summary>
	/// Gives the flashlight: the props are hidden and the holder grayed, the save flag and
	/// StoredItems slot 3 are set, and the light reminder spawns once if the lights are off.
	/// </summary>
	private void FlashlightProp() {
		cam.transform.root.GetComponentInChildren<Flashlight>().enabled = true;
		if (GameObject.Find("FlashlightProp")) {
			GameObject.Find("FlashlightProp").SetActive(false);
			GameObject.Find("FLIGHTLIGHT").SetActive(false);
			GameObject.Find("FlashlightHolder").GetComponent<Renderer>().materials[2].color = Color.grey;
		}
		GetComponent<SaveGame>().hasFlashlight = true;
		GetComponent<StoredItems>().items[3] = true;
		if (GetComponent<LightManager>().lightReminder && !GetComponent<LightManager>().isOn) {
			Instantiate(GetComponent<LightManager>().lightReminder);
			GetComponent<LightManager>().lightReminder = null;
		}
	}
	
	/// <summary>
	/// Variant that skips missing flashlight and prop objects; the debug B key uses it.
	/// </summary>
	private void FlashlightProp2() {
		if (cam.transform.root.GetComponentInChildren<Flashlight>()) {
			cam.transform.root.GetComponentInChildren<Flashlight>().enabled = true;
		}
		if (GameObject.Find("FlashlightProp")) {
			GameObject.Find("FlashlightProp").SetActive(false);
		}
		GetComponent<SaveGame>().hasFlashlight = true;
		GetComponent<StoredItems>().items[3] = true;
	}
	
	/// <summary>
	/// Installs server part one only if it is held in slot 5. The inventory button is deleted, the
	/// server shown, untagged and played, and save.server[0] set. Once all three servers and
	/// navDone are set, the destination texts show ship.destName, so whichever server goes in last
	/// writes them.
	/// </summary>
	public void ServerOne() {
		if (GetComponent<StoredItems>().items[5]) {
			GameObject.Find("6ServerOne").SendMessage("DeleteButton");
			GameObject server = GameObject.Find("ServerOne");
			server.GetComponent<Renderer>().enabled = true;
			server.transform.tag = "Untagged";
			server.GetComponent<AudioSource>().Play();
			GetComponent<StoredItems>().items[5] = false;
			save.server[0] = true;
			if (save.server[0] && save.server[1] && save.server[2] && save.navDone) {
				ship.destNameText.text = "Destination: \n" + ship.destName;
				ship.destNameText2.text = "Destination: \n" + ship.destName;
			}
		}
	}
	
	/// <summary>
	/// Same as ServerOne for part two, slot 6 and save.server[1].
	/// </summary>
	public void ServerTwo() {
		if (GetComponent<StoredItems>().items[6]) {
			GameObject.Find("6ServerTwo").SendMessage("DeleteButton");
			GameObject server = GameObject.Find("ServerTwo");
			server.GetComponent<Renderer>().enabled = true;
			server.transform.tag = "Untagged";
			server.GetComponent<AudioSource>().Play();
			GetComponent<StoredItems>().items[6] = false;
			save.server[1] = true;
			if (save.server[0] && save.server[1] && save.server[2] && save.navDone) {
				ship.destNameText.text = "Destination: \n" + ship.destName;
				ship.destNameText2.text = "Destination: \n" + ship.destName;
			}
		}
	}
	
	/// <summary>
	/// Same as ServerOne for part three, slot 7 and save.server[2].
	/// </summary>
	public void ServerThree() {
		if (GetComponent<StoredItems>().items[7]) {
			GameObject.Find("6ServerThree").SendMessage("DeleteButton");
			GameObject server = GameObject.Find("ServerThree");
			server.GetComponent<Renderer>().enabled = true;
			server.transform.tag = "Untagged";
			server.GetComponent<AudioSource>().Play();
			GetComponent<StoredItems>().items[7] = false;
			save.server[2] = true;
			if (save.server[0] && save.server[1] && save.server[2] && save.navDone) {
				ship.destNameText.text = "Destination: \n" + ship.destName;
				ship.destNameText2.text = "Destination: \n" + ship.destName;
				
			}
		}
	}
	
	/// <summary>
	/// World pickups for the three server parts, in the order one to three.
	/// </summary>
	public GameObject[] serverProps;
	
	/// <summary>
	/// Picks up server part one: slot 5, prop hidden, its slot made usable, pickup saved.
	/// </summary>
	private void Server1Prop() {
		GetComponent<StoredItems>().items[5] = true;
		serverProps[0].SetActive(false);
		GameObject.Find("ServerOne").transform.tag = "Interact";
		save.serverProp[0] = true;
	}
	
	private void Server2Prop() {
		GetComponent<StoredItems>().items[6] = true;
		serverProps[1].SetActive(false);
		GameObject.Find("ServerTwo").transform.tag = "Interact";
		save.serverProp[1] = true;
	}
	
	private void Server3Prop() {
		GetComponent<StoredItems>().items[7] = true;
		serverProps[2].SetActive(false);
		GameObject.Find("ServerThree").transform.tag = "Interact";
		save.serverProp[2] = true;
	}
	
	/// <summary>
	/// Sliders pushed to 100 percent; CheckFinished needs 2.
	/// </summary>
	private int sliderdone;
	
	/// <summary>
	/// A slider showing "0%" moves to "50%", and any other text becomes "100%" and counts toward
	/// sliderdone. Each use restarts a 0.25-second timer for CheckFinished, so quick successive
	/// uses lead to a single check.
	/// </summary>
	private void Slider() {
		hit.transform.GetComponent<MoveRotateScale>().move = !hit.transform.GetComponent<MoveRotateScale>().move;
		hit.transform.GetComponentInChildren<AudioSource>().Play();
		hit.transform.tag = "Untagged";
		if (hit.transform.GetComponent<ButtonDoor>().door.GetComponent<TextMesh>().text == "0%") {
			hit.transform.GetComponent<ButtonDoor>().door.GetComponent<TextMesh>().text = "50%";
		} else {
			hit.transform.GetComponent<ButtonDoor>().door.GetComponent<TextMesh>().text = "100%";
			sliderdone++;
		}
		CancelInvoke("CheckFinished");
		Invoke("CheckFinished", 0.25f);
	}
	
	private IEnumerator EngineButton() {
		busy = true;
		Vector3 tpos = Vector3.zero;
		tpos.x = -0.02f;
		hit.transform.GetComponent<AudioSource>().Play();
		hit.transform.localPosition = tpos;
		yield return new WaitForSeconds(0.1f);
		hit.transform.localPosition = Vector3.zero;
		busy = false;
	}
	
	public Color[] windowTint;
	public Material shutleWindow;
	
	/// <summary>
	/// Presses the switch to local y 2.09 for 0.1 seconds, then sets the window's spec colour to
	/// windowTint[0]. The linked object moves to layer 1 and door2's light is set to light every
	/// layer but 1. DarkTint does the same with windowTint[1], layer 0, and excludes layers 0 and
	/// 1.
	/// </summary>
	private IEnumerator NormTint()
	{
		busy = true;
		Vector3 tpos = hit.transform.localPosition;
		Vector3 back = tpos;
		tpos.y = 2.09f;
		hit.transform.GetComponent<AudioSource>().Play();
		hit.transform.localPosition = tpos;
		yield return new WaitForSeconds(0.1f);
		shutleWindow.SetColor("_SpecColor", windowTint[0]);
		hit.transform.GetComponent<ButtonDoor>().door.layer = 1;
		hit.transform.GetComponent<ButtonDoor>().door2.GetComponent<Light>().cullingMask = LayerMaskHelper.EverythingBut(1);
		hit.transform.localPosition = back;
		busy = false;
	}
	
	private IEnumerator DarkTint()
	{
		busy = true;
		Vector3 tpos = hit.transform.localPosition;
		Vector3 back = tpos;
		tpos.y = 2.09f;
		hit.transform.GetComponent<AudioSource>().Play();
		hit.transform.localPosition = tpos;
		yield return new WaitForSeconds(0.1f);
		shutleWindow.SetColor("_SpecColor", windowTint[1]);
		hit.transform.GetComponent<ButtonDoor>().door.layer = 0;
		hit.transform.GetComponent<ButtonDoor>().door2.GetComponent<Light>().cullingMask = LayerMaskHelper.EverythingBut(0, 1);
		hit.transform.localPosition = back;
		busy = false;
	}
	
	/// <summary>
	/// Fuel cells inserted; 8 completes them.
	/// </summary>
	int fcells = 0;
	public Material fuelCellMat;
	
	/// <summary>
	/// Each inserted cell is one-shot and restarts a 1.25-second timer for CheckFinished.
	/// </summary>
	private void FuelCell() {
		hit.transform.GetComponent<MoveRotateScale>().move = true;
		hit.transform.tag = "Untagged";
		hit.transform.GetComponentInChildren<AudioSource>().Play();
		hit.transform.SendMessage("SnapPos");
		fcells++;
		CancelInvoke("CheckFinished");
		Invoke("CheckFinished", 1.25f);
	}
	
	public MeshRenderer[] goop;
	public GameObject fuelCellLights;
	
	/// <summary>
	/// Lights the fuel cells and sets fcells to 8, so later checks see every cell in place.
	/// </summary>
	private void TurnFuelCells() {
		fuelCellLights.SetActive(true);
		for (int i=0;i<goop.Length;i++) {
			goop[i].material = fuelCellMat;
		}
		goop[0].transform.parent.GetComponent<AudioSource>().Play();
		fcells = 8;
		for (int i=0;i<goopNoise.Length;i++) {
			goopNoise[i].Play();
		}
	}
	
	/// <summary>
	/// The door's collider sits on layer 14 during the half-second swing, then returns to layer 0.
	/// </summary>
	private IEnumerator EngineDoor() {
		busy = true;
		hit.transform.parent.GetComponent<AudioSource>().Play();
		hit.transform.parent.GetComponent<MoveRotateScale>().rotate = !hit.transform.parent.GetComponent<MoveRotateScale>().rotate;
		hit.transform.parent.GetComponentInChildren<Collider>().gameObject.layer = 14;
		yield return new WaitForSeconds(0.5f);
		hit.transform.parent.GetComponentInChildren<Collider>().gameObject.layer = 0;
		busy = false;
	}
	
	/// <summary>
	/// Levers pulled (4 needed) and gear debris cleared (3 needed, below).
	/// </summary>
	int glever;
	public Gears[] gear;
	int gdebris;
	
	public bool engineAux;
	
	/// <summary>
	/// One-shot lever; counts toward glever and restarts the 0.25-second check timer.
	/// </summary>
	private void GearLever() {
		hit.transform.parent.GetComponent<MoveRotateScale>().rotate = !hit.transform.parent.GetComponent<MoveRotateScale>().rotate;
		hit.transform.parent.GetComponent<AudioSource>().Play();
		hit.transform.tag = "Untagged";
		glever++;
		CancelInvoke("CheckFinished");
		Invoke("CheckFinished", 0.25f);
	}
	
	/// <summary>
	/// Knocks the debris away with a force of 80 along negative x and checks progress at once,
	/// without the delay the other parts use.
	/// </summary>
	private void GearDebris() {
		gdebris++;
		hit.transform.GetComponent<Rigidbody>().isKinematic = false;
		hit.transform.GetComponent<Rigidbody>().AddForce(new Vector3(1,0,0) * -80f);
		hit.transform.tag = "Untagged";
		hit.transform.GetComponent<ButtonDoor>().door.SetActive(false);
		CheckFinished();
	}
	
	public GameObject[] engineText;
	public string[] engineString;
	public MoveRotateScale[] sliderMove;
	public MoveRotateScale[] leverMove;
	public GameObject[] grDebris;
	public TextMesh bridgeEngineText;
	
	public GameObject engineSounds;
	public GameObject engineSounds2;
	public AudioSource[] goopNoise;
	
	/// <summary>
	/// Engine puzzle gate. 8 cells and 4 levers light the cells after 2 seconds. Adding all 3
	/// debris also runs EngineHalfFinished. With 2 sliders and engineAux as well, EngineFinished
	/// runs after 1 second and speaker message 13 plays.
	/// </summary>
	private void CheckFinished() {
		if (fcells == 8 && glever == 4) {
			Invoke("TurnFuelCells", 2f);
		}
		if (fcells == 8 && glever == 4 && gdebris == 3) {
			EngineHalfFinished();
		}
		if (sliderdone == 2 && fcells == 8 && glever == 4 && gdebris == 3 && engineAux) {
			Invoke("EngineFinished", 1f);
			LoudSpeaker.main.BroadcastMessage("SpeakerMessage", 13, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// Puts the engine in its half-done state, both in play and when a save is restored. Less than
	/// 4 seconds after load, the cells light at once and sliders from index 4 onward jump to toPos;
	/// later they are animated. Levers and debris are forced done, the counters are set to 4 and 3
	/// to match, and the save records 1.
	/// </summary>
	private void EngineHalfFinished()
	{
		if (Time.timeSinceLevelLoad > 4f) {
			Invoke("TurnFuelCells", 2f);
		} else {
			TurnFuelCells();
		}
		for (int i=0;i<leverMove.Length;i++) {
			leverMove[i].rotate = true;
			leverMove[i].GetComponentInChildren<Collider>().transform.tag = "Untagged";
		}
		for (int i=0;i<grDebris.Length;i++) {
			grDebris[i].GetComponent<Rigidbody>().isKinematic = false;
			grDebris[i].GetComponent<Rigidbody>().AddForce(new Vector3(1,0,0) * -60f);
			grDebris[i].transform.tag = "Untagged";
			grDebris[i].GetComponent<ButtonDoor>().door.SetActive(false);
		}
		gdebris = 3;
		glever = 4;
		for (int i=4;i<sliderMove.Length;i++) {
			sliderMove[i].move = true;
			if (Time.timeSinceLevelLoad < 4f) {
				sliderMove[i].transform.localPosition = sliderMove[i].toPos;
			}
			sliderMove[i].transform.tag = "Untagged";
		}
		save.engineHalfFinished = 1;
	}
	
	/// <summary>
	/// Full engine state: everything from the half state, plus all sliders moved, gears running,
	/// engine texts set to active and 100/100, typed texts started, and engine sounds restarted;
	/// the save records 1.
	/// </summary>
	private void EngineFinished()
	{
		EngineHalfFinished();
		TurnFuelCells();
		for (int i=0;i<sliderMove.Length;i++) {
			sliderMove[i].move = true;
			sliderMove[i].transform.tag = "Untagged";
		}
		for (int i=0;i<gear.Length;i++) {
			gear[i].enabled = true;
		}
		sliderMove[0].GetComponent<ButtonDoor>().door.GetComponent<TextMesh>().text = "100%";
		sliderMove[0].GetComponent<ButtonDoor>().door2.GetComponent<TextMesh>().text = "100%";
		GameObject.Find("TheEngineA").GetComponent<TextMesh>().text = "Engine A - Active";
		GameObject.Find("TheEngineB").GetComponent<TextMesh>().text = "Engine B - Active";
		GameObject.Find("EngLoad").GetComponent<TextMesh>().text = "Load: 100/100";
		bridgeEngineText.text = "Engine: \n100/100";
		engineText[0].transform.root.GetComponentInChildren<Animation>().Play();
		engineText[0].AddComponent<AutoType2>();
		engineText[0].GetComponent<AutoType2>().word = engineString[0];
		engineText[1].AddComponent<AutoType2>();
		engineText[1].GetComponent<AutoType2>().word = engineString[1];
		foreach (AudioSource a in engineSounds.GetComponentsInChildren<AudioSource>()) {
			a.Play();
			a.time = 0f;
		}
		save.engineFinished = 1;
	}
	
	/// <summary>
	/// ButtonDoor.numSodas holds the mode this button selects. Choosing a different mode switches
	/// the room and plays its sound, except the change from -1 to 4, which is silent. Choosing the
	/// current mode only clicks.
	/// </summary>
	private IEnumerator SensButton() {
		busy = true;
		Vector3 tpos = Vector3.zero;
		tpos.z = -0.0075f;
		hit.transform.GetComponent<AudioSource>().Play();
		hit.transform.localPosition = tpos;
		int buttonState = hit.transform.GetComponent<ButtonDoor>().numSodas;
		if (sensRoom.roomState != buttonState) {
			if (sensRoom.roomState == -1 && buttonState == 4) {
				sensRoom.roomState = buttonState;
			} else {
				sensRoom.roomState = buttonState;
				sensRoom.PlaySound();
			}
		}
		yield return new WaitForSeconds(0.1f);
		hit.transform.localPosition = Vector3.zero;
		busy = false;
	}
	
	public SensoryRoom sensRoom;
	public GameObject WarnText;
	public GameObject WarnText2;
	public GameObject leftCannister;
	public GameObject rightCannister;
	public GameObject WarnText4;
	public GameObject WarnText3;
	public GameObject MedPodStatus;
	
	/// <summary>
	/// Picks up the right canister (slot 8), swaps its warning texts and makes LeftCannister
	/// usable.
	/// </summary>
	private void CannisterRight() {
		GameObject.Find("RightCanisterProp").SetActive(false);
		WarnText.SetActive(false);
		WarnText2.GetComponent<Renderer>().enabled = true;
		GameObject.Find("LeftCannister").transform.tag = "Interact";
		GetComponent<StoredItems>().items[8] = true;
		save.canisterProp = 1;
	}
	
	/// <summary>
	/// Installs the canister and shows its renderers. The med-pod text is edited with Replace, with
	/// wording chosen by pressedGo 0 or 1; other values leave it unchanged. Speaker message 14
	/// plays afterward.
	/// </summary>
	private void LeftCannister() {
		Renderer[] renderers = leftCannister.GetComponentsInChildren<Renderer>();
		foreach (Renderer rend in renderers) {
			rend.enabled = true;
			rend.transform.tag = "Untagged";
		}
		WarnText4.SetActive(false);
		WarnText3.GetComponent<Renderer>().enabled = true;
		GetComponent<StoredItems>().items[8] = false;
		save.canisterFinished = 1;
		TextMesh statusText = MedPodStatus.GetComponent<TextMesh>();
		if (save.pressedGo == 0) {
			statusText.text = statusText.text.Replace("COOLANT EMPTY", "AVAILABLE");
			statusText.text = statusText.text.Replace("Cryo-chamber B: <color=red>ERROR</color>", "Cryo-chamber B: <color=#00ff00ff>Ready</color>");
		} else if (save.pressedGo == 1) {
			statusText.text = statusText.text.Replace("COOLANT EMPTY", "AWAITING USER");
			statusText.text = statusText.text.Replace("Cryo-chamber B: <color=red>ERROR</color>", "Cryo-chamber B: <color=#00ff00ff>Ready</color>");
		}
		LoudSpeaker.main.BroadcastMessage("SpeakerMessage", 14, SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Random.Range with ints excludes the upper bound, so the index is 0 to 5 and randAudio needs
	/// at least six clips.
	/// </summary>
	private void Guitar() {
		hit.transform.GetComponent<AudioSource>().clip = hit.transform.GetComponent<HitSound>().randAudio[UnityEngine.Random.Range(0,6)];
		hit.transform.GetComponent<AudioSource>().Play();
	}
	
	private void GString() {
		hit.transform.GetComponent<AudioSource>().Play();
	}
	
	public MoveRotateScale medLocker;
	public GameObject EndMusicEarth;
	public GameObject EndMusicStar;
	public bool ending;
	public GameObject guiCam;
	
	/// <summary>
	/// Starts the ending: ship sounds fade in Update, the Earth music plays when curTarget is 1,
	/// the player is made unhittable, and CameraBed moves the view into the bed. Over the next
	/// seven seconds the locker closes and particles build. EyeClose loads StarEnd for target 2 and
	/// EarthEnd otherwise.
	/// </summary>
	private IEnumerator MedBed() {
		busy = true;
		ending = true;
		if (ShipStatus.curTarget == 1) {
			Instantiate(EndMusicEarth);
		}
		hit.transform.GetComponent<CheckCanGo>().enabled = false;
		
		playerLife.dontHit = true;
		playerLife.dontHit2 = true;

		GameObject bed = GameObject.Find("BedPosition");
		hit.transform.GetComponent<Collider>().enabled = false;
		ParticleEmitter part = bed.GetComponentInChildren<ParticleEmitter>();
		weaponCamera.GetComponent<Camera>().enabled = false;
		weaponCamera.GetComponent<AmplifyColorEffect>().enabled = false;
		cam.GetComponent<AmplifyColorEffect>().enabled = true;
		shooter.enabled = false;
		cam.GetComponent<vp_FPSCamera>().enabled = false;
		
		StartCoroutine("CameraBed", bed.transform);
		
		yield return new WaitForSeconds(2f);
		medLocker.gameObject.layer = 1;
		medLocker.GetComponent<Collider>().enabled = false;
		medLocker.rotate = !medLocker.rotate;
		medLocker.speed = 2;
		yield return new WaitForSeconds(1f);
		part.emit = true;
		yield return new WaitForSeconds(2f);
		part.minSize = 1;
		part.maxSize = 1;
		part.minEmission = 10;
		part.maxEmission = 20;
		part.GetComponentInChildren<EyeClose>().enabled = true;
		if (ShipStatus.curTarget == 2) {
			part.GetComponentInChildren<EyeClose>().levelToLoad = "StarEnd";
		} else {
			part.GetComponentInChildren<EyeClose>().levelToLoad = "EarthEnd";
		}
		yield return new WaitForSeconds(2f);
		part.minSize = 2;
		part.maxSize = 4;
		part.minEmission = 20;
		part.maxEmission = 30;
	}
	
	/// <summary>
	/// Grants the Earth achievement. The speed achievement needs total play under 10 minutes: 500
	/// seconds saved plus 60 since load gives 9.3 minutes. The iron achievement needs no recorded
	/// death, and neither of these applies in peaceful mode. Outside the editor, the save is
	/// deleted after 0.1 seconds. The camera then eases toward the bed until the coroutine stops or
	/// the scene changes.
	/// </summary>
	public IEnumerator CameraBed(Transform bed) {
		SteamManager.SetCheevo("cheev_earth");
		if (((Time.timeSinceLevelLoad + save.timePlayed) / 60f < 10f) && !Options.peacefulMode) {
			SteamManager.SetCheevo("cheev_speed");
		}
		if (save.playerDied == 0 && !Options.peacefulMode) {
			SteamManager.SetCheevo("cheev_iron");
		}
		
		playerLife.dontHit = true;
		playerLife.dontHit2 = true;
		
		weaponCamera.GetComponent<Camera>().enabled = false;
		weaponCamera.GetComponent<AmplifyColorEffect>().enabled = false;
		cam.GetComponent<AmplifyColorEffect>().enabled = true;
		shooter.enabled = false;
		cam.GetComponent<vp_FPSCamera>().enabled = false;
		yield return new WaitForSeconds(0.1f);
		if (!Application.isEditor) {
			save.DeleteSave();
		}
		while (true) {
			cam.transform.position = Vector3.Lerp(cam.transform.position, bed.position, 2f * Time.deltaTime);
			cam.transform.rotation = Quaternion.Lerp(cam.transform.rotation, bed.rotation, 2f * Time.deltaTime);
			yield return 0;
		}
	}
	
	/// <summary>
	/// Star-ending copy of CameraBed, with the star achievement.
	/// </summary>
	public IEnumerator CameraBed2(Transform bed) {
		SteamManager.SetCheevo("cheev_star");
		if (((Time.timeSinceLevelLoad + save.timePlayed) / 60f < 10f) && !Options.peacefulMode) {
			SteamManager.SetCheevo("cheev_speed");
		}
		if (save.playerDied == 0 && !Options.peacefulMode) {
			SteamManager.SetCheevo("cheev_iron");
		}
		
		playerLife.dontHit = true;
		playerLife.dontHit2 = true;
		
		weaponCamera.GetComponent<Camera>().enabled = false;
		weaponCamera.GetComponent<AmplifyColorEffect>().enabled = false;
		cam.GetComponent<AmplifyColorEffect>().enabled = true;
		shooter.enabled = false;
		cam.GetComponent<vp_FPSCamera>().enabled = false;
		
		yield return new WaitForSeconds(0.1f);
		if (!Application.isEditor) {
			save.DeleteSave();
		}
		while (true) {
			cam.transform.position = Vector3.Lerp(cam.transform.position, bed.position, 2f * Time.deltaTime);
			cam.transform.rotation = Quaternion.Lerp(cam.transform.rotation, bed.rotation, 2f * Time.deltaTime);
			yield return 0;
		}
	}
	
	/// <summary>
	/// Debug keys, read only while isBug is set.
	/// </summary>
	private void DoDebugKeys() {
		if (Input.GetKeyDown(KeyCode.Alpha5)) {
			LoudSpeaker.main.BroadcastMessage("SpeakerMessage", 0, SendMessageOptions.DontRequireReceiver);
		}
		if (Input.GetKey(KeyCode.LeftShift) && Input.GetKeyDown(KeyCode.Q)) {
			LoudSpeaker.main.BroadcastMessage("StopMessage", 0, SendMessageOptions.DontRequireReceiver);
			Camera.main.GetComponentsInChildren<GUILayer>(true)[0].enabled = false;
			Camera.main.GetComponentsInChildren<GUILayer>(true)[1].enabled = false;
			GameObject.Find("Radio3").GetComponent<AudioSource>().mute = true;
		}
		if (Input.GetKeyDown(KeyCode.F5)) {
			if (crosshair.transform.position.x == 0.5f) {
				crosshair.transform.position = new Vector3(1000f, 1000f, 1000f);
			} else {
				crosshair.transform.position = new Vector3(0.5f, 0.5f, 1000f);
			}
		}
		// B grants all three guns and the flashlight.
		if (Input.GetKeyDown(KeyCode.B) && !busy) {
			StartCoroutine("PistolGun");
			StartCoroutine("Gun2");
			StartCoroutine("Gun3");
			PistolGun();
			Gun2();
			Gun3();
			FlashlightProp2();
		}
		// U marks the fuse, servers, engine and canisters as done and stores the coordinate string
		// as it stands.
		if (Input.GetKeyDown(KeyCode.U) && !busy) {
			PlayerPrefs.SetString("DestCoords", "0356.3480.1147.3636");
			FuseLightFinished();
			save.server[0] = true;
			save.server[1] = true;
			save.server[2] = true;
			save.engineFinished = 1;
			save.canisterFinished = 1;
			save.canisterProp = 1;
		}
		// Z adds 1200 seconds (20 minutes) to the recorded play time.
		if (Input.GetKeyDown(KeyCode.Z)) {
			save.timePlayed = save.timePlayed + 1200f;
		}
		if (Input.GetKeyDown(KeyCode.X)) {
			save.pressedGo = 1;
		}
		// J jumps to a fixed spot and back, unparents the player, hides layers 31, 11, 25 and 22,
		// and applies the wide cull set.
		if (Input.GetKeyDown(KeyCode.J) && !busy) {
			Vector3 debugSpot = new Vector3(8.5f, 20f, 41.5f);
			if (cam.transform.parent.position == debugSpot) {
				cam.transform.parent.position = theOldPos;
			} else {
				theOldPos = cam.transform.parent.position;
				cam.transform.parent.position = debugSpot;
			}
			cam.transform.parent.transform.parent = null;
			cam.cullingMask = LayerMaskHelper.EverythingBut(31, 11, 25, 22);
			DoLayerCull();
		}
		// O reloads the current scene, but only while time runs normally.
		if (Input.GetKeyDown(KeyCode.O) && Time.timeScale == 1f) {
			Application.LoadLevel (Application.loadedLevel);
		}
	}
	
	public bool hasPamp;
	/// <summary>
	/// Index into pampPages of the page shown, or past the end when the pamphlet is about to close.
	/// </summary>
	private int currentPage;
	public GameObject pamp;
	public GameObject[] pampPages;
	public AudioSource paperOut;
	
	/// <summary>
	/// Shows only layer 11 on a white background, turns off the weapon camera and moves to the
	/// ThirdDoor scene 0.1 seconds later.
	/// </summary>
	private void ThirdDoor() {
		Camera.main.cullingMask = LayerMaskHelper.OnlyIncluding(11);
		Camera.main.clearFlags = CameraClearFlags.SolidColor;
		Camera.main.backgroundColor = Color.white;
		weaponCamera.GetComponent<Camera>().enabled = false;
		Invoke("GoToThird", 0.1f);
	}
	
	/// <summary>
	/// Outside the editor the save is deleted before the ThirdDoor scene loads.
	/// </summary>
	private void GoToThird() {
		if (!Application.isEditor) {
			save.DeleteSave();
		}
		SteamManager.SetCheevo("cheev_stay");
		Application.LoadLevel("ThirdDoor");
	}
	
	public GameObject weaponCamera;
	
	/// <summary>
	/// Static sum raised by each soda; Start clears it.
	/// </summary>
	public static float motorAdd;
	private void TapePlayer() {
		hit.transform.SendMessage("PlayRandomSound");
	}
	
	private void Toaster() {
		hit.transform.SendMessage("ToasterCheck");
	}
	
	/// <summary>
	/// True while a Datacube is open; Update closes it when the look ray leaves.
	/// </summary>
	private bool hasDataCube;
	/// <summary>
	/// Fountain button last pressed, kept after hit moves on.
	/// </summary>
	private Transform waterFountain;
}
