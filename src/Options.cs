/*
 * Loads saved settings from PlayerPrefs into the static fields of OptionsMenu at startup and
 * applies the quality level and vSync. It then pushes those values into the game every frame:
 * difficulty into the player's Life damage modifier, mouse settings into vp_FPSCamera, a
 * horizontal FOV converted to a vertical one, and audio volume. ApplyOptions turns post-effect
 * components on or off from stored flags. It runs once in Awake and again every frame while the
 * menu is shown. SaveQuit and DoResume both hide the menu and set the time scale back to 1.
 */
using UnityEngine;

public class Options : MonoBehaviour {

	public Rect buttonRect;
	public Rect buttonRect2;
	public bool show;
	public static bool peacefulMode;
	static public float hSliderValue = 5.0f;
	private int scrResH;
	private int scrResW;
	private Life playerLife;
	public GUISkin skin;
	public static float difficulty = 1.0f;
	public static float deaf;
	public vp_FPSCamera cam;
	private Rect resRect;
	public string resStringx;
	public string resStringy;
	private Rect resRect2;
	private Rect resRect3;
	public static float camFov = 60.0f;
	private Resolution[] resolutions;
	public GUITexture blackThing;
	private Arcade arcade;
	public float heightMod = 3.5f;
	private string theText;
	private string themode;
	private string theQLevel;
	public GUIContent content;
	private int xx;
	private int yy;
	private float resValue;
	private int selRes;
	public GameObject savething;
	public GUIText save;
	public GUIText inventorytext;
	public GUIText viewcontrol;
	public GUIText videoOptions;
	public Bloom bloom;
	public SSAOPro ssao;
	public DepthOfField34 depthField;
	public AntialiasingAsPostEffect aa;
	public AmplifyMotionEffect camBlur;
	private vp_FPSController player;
	public GUIText optionstext;
	public GUIText resume;

	void Awake()
	{
		// Unity ignores this cap while vSyncCount is nonzero.
		Application.targetFrameRate = 288;
		// Awake needs the main camera to have a parent; the controller and Life are both looked up
		// from it.
		player = Camera.main.transform.parent.GetComponentInChildren<vp_FPSController> ();

		// A setting is read only if its key exists, so missing keys keep OptionsMenu's existing
		// value.
		if(PlayerPrefs.HasKey("MouseSens"))
			OptionsMenu.sens = PlayerPrefs.GetFloat("MouseSens");
		if(PlayerPrefs.HasKey("MouseInvertY"))
		{
			if(PlayerPrefs.GetInt("MouseInvertY") == 1)
				OptionsMenu.invert = true;
			else
				OptionsMenu.invert = false;
		}
		if(PlayerPrefs.HasKey("SndVolume"))
			OptionsMenu.vol = PlayerPrefs.GetFloat("SndVolume");
		if(PlayerPrefs.HasKey("CamFOV"))
			OptionsMenu.hFOV = PlayerPrefs.GetFloat("CamFOV");
		if(PlayerPrefs.HasKey("TheDifficulty"))
			OptionsMenu.difficulty = PlayerPrefs.GetInt("TheDifficulty");
		if(PlayerPrefs.HasKey("Qwerty"))
			OptionsMenu.qwerty = PlayerPrefs.GetInt("Qwerty");
		if(PlayerPrefs.HasKey("Crosshair"))
			OptionsMenu.crosshair = PlayerPrefs.GetInt("Crosshair");
		if(PlayerPrefs.HasKey("GamQuality"))
		{
			OptionsMenu.quality = PlayerPrefs.GetInt("GamQuality");
			QualitySettings.SetQualityLevel(OptionsMenu.quality);
		}
		else
			QualitySettings.SetQualityLevel(OptionsMenu.quality);
		if(PlayerPrefs.HasKey("Vsync"))
		{
			OptionsMenu.vsync = PlayerPrefs.GetInt("Vsync");
			QualitySettings.vSyncCount = OptionsMenu.vsync;
		}
		else
			QualitySettings.vSyncCount = 1;
		if(PlayerPrefs.HasKey("SubLanguage"))
			OptionsMenu.subLanguage = PlayerPrefs.GetInt("SubLanguage");
		if(PlayerPrefs.HasKey("Brightness"))
			OptionsMenu.colorChoice = PlayerPrefs.GetInt("Brightness");
		if(PlayerPrefs.HasKey("Bloom"))
			OptionsMenu.bloom = PlayerPrefs.GetInt("Bloom");
		if(PlayerPrefs.HasKey("DepthField"))
			OptionsMenu.dof = PlayerPrefs.GetInt("DepthField");
		if(PlayerPrefs.HasKey("FXAA"))
			OptionsMenu.fxaa = PlayerPrefs.GetInt("FXAA");
		if(PlayerPrefs.HasKey("SSAO"))
			OptionsMenu.ssao = PlayerPrefs.GetInt("SSAO");
		if(PlayerPrefs.HasKey("MotionBlur"))
			OptionsMenu.mblur = PlayerPrefs.GetInt("MotionBlur");
		if(PlayerPrefs.HasKey("FilmGrain"))
			OptionsMenu.noise = PlayerPrefs.GetInt("FilmGrain");
		if(PlayerPrefs.HasKey("Autoplay"))
			OptionsMenu.autoplay = PlayerPrefs.GetInt("Autoplay");
		if(PlayerPrefs.HasKey("Crouch"))
			OptionsMenu.toggleCrouch = PlayerPrefs.GetInt("Crouch");
		if(PlayerPrefs.HasKey("Tooltips"))
			OptionsMenu.toolTips = PlayerPrefs.GetInt("Tooltips");
		if(PlayerPrefs.HasKey("MouseSensY"))
			OptionsMenu.sensy = PlayerPrefs.GetFloat("MouseSensY");
		if(PlayerPrefs.HasKey("VLights"))
			OptionsMenu.vlights = PlayerPrefs.GetInt("VLights");
		if(PlayerPrefs.HasKey("PGender"))
			OptionsMenu.isMale = PlayerPrefs.GetInt("PGender");
		else
		{
			// With no saved value, gender is picked 50/50 at random; it is not written back here.
			if(Random.value < 0.5f)
				OptionsMenu.isMale = 1;
			else
				OptionsMenu.isMale = 0;
		}
		playerLife = Camera.main.transform.parent.GetComponent<Life>();
		arcade = GetComponent<Arcade>();
		
		if(!Camera.main.GetComponent("FlareLayer"))
			Camera.main.gameObject.AddComponent<FlareLayer>();
		
		// This must run after the flags above are loaded, and the effect references must be
		// assigned.
		ApplyOptions();
	}
	
	void ApplyOptions()
	{
		// Only a flag of exactly 1 enables motion blur, SSAO, bloom or depth of field. Volumetric
		// lights are disabled only by 0, so a value such as 2 leaves them enabled.
		if(OptionsMenu.mblur == 1)
			camBlur.enabled = true;
		else
			camBlur.enabled = false;
		
		if(OptionsMenu.ssao == 1)
			ssao.enabled = true;
		else
			ssao.enabled = false;
		
		if(OptionsMenu.bloom == 1)
			bloom.enabled = true;
		else
			bloom.enabled = false;
		
		if(OptionsMenu.dof == 1)
			depthField.enabled = true;
		else
			depthField.enabled = false;

		if(OptionsMenu.vlights == 0)
			Camera.main.GetComponent<VolumetricLightRenderer>().enabled = false;
		else
			Camera.main.GetComponent<VolumetricLightRenderer>().enabled = true;
	}

	void Start () 
	{	
		AudioListener.pause = false;
	}

	void Update()
	{
		// While InterAction.isBug is set, V forces difficulty to 0 and M toggles volume between 0
		// and 1.
		if(InterAction.isBug)
		{
			if(UnityEngine.Application.isEditor)
				QualitySettings.vSyncCount = 0;

			if(Input.GetKeyDown(KeyCode.V))
			{
				OptionsMenu.difficulty = 0;
			}
			if(Input.GetKeyDown(KeyCode.M) && OptionsMenu.vol != 0.0f)
				OptionsMenu.vol = 0.0f;
			else if(Input.GetKeyDown(KeyCode.M) && OptionsMenu.vol == 0.0f)
				OptionsMenu.vol = 1.0f;
		}
		// The stored value is shifted down by one. Stored 1 gives 0 and a mod of 1, stored 2 gives
		// 1 and a mod of 1.575, and stored 3 gives 2 and a mod of 3. Stored 4 gives 3, which is
		// clamped to 2.
		Options.difficulty = OptionsMenu.difficulty - 1;
		if(difficulty == 3)
			difficulty = 2;
		// mouse sensitivity
		vp_FPSCamera.invert = OptionsMenu.invert;
		vp_FPSCamera.MouseSensitivity2 = new Vector2(OptionsMenu.sens, OptionsMenu.sensy);

		if(difficulty <= 0.0f)
		{
			playerLife.mod = 1f;
		}
		else if(difficulty == 1)
		{
			playerLife.mod = 1.575f;
		}
		else if(difficulty == 2)
		{
			playerLife.mod = 3f;
		}
		
		if(!arcade.isPlaying)
		{
			// Because && binds before ||, zoom applies only while the Zoom key is held or the
			// trigger is above 0.1, and the player's Zoom state is enabled.
			if(!cInput.GetKey("Zoom") && Input.GetAxis("LeftT") <= 0.1f || !player.StateEnabled("Zoom"))
			{
				float hFovRad = OptionsMenu.hFOV * Mathf.Deg2Rad;
				// This converts horizontal FOV to vertical for the current aspect ratio. For 90°
				// at 1920x1080, tan 45° × 0.5625 = 0.5625, atan gives 29.36°, and doubling gives
				// 58.7°, which rounds to 59.
				float vFovRad = 2.0f * Mathf.Atan(Mathf.Tan(hFovRad/2.0f) * Screen.height / Screen.width);
				camFov = Mathf.Rad2Deg*vFovRad;
				camFov = Mathf.Round(camFov);
				cam.RenderingFieldOfView = camFov;
			}
			else
			{
				float hFovRad = OptionsMenu.hFOV * Mathf.Deg2Rad;
				float vFovRad = 2.0f * Mathf.Atan(Mathf.Tan(hFovRad/2.0f) * Screen.height / Screen.width);
				camFov = Mathf.Rad2Deg*vFovRad;
				camFov = Mathf.Round(camFov);
				// Zoom halves the rounded vertical FOV, so 59 becomes 29.5.
				cam.RenderingFieldOfView = camFov/2.0f;
			}

		}
		// Audio stays muted for the first second after a level loads, then follows
		// OptionsMenu.vol.
		if(Time.timeSinceLevelLoad < 1.0f)
			AudioListener.volume = 0.0f;
		else if(AudioListener.volume != OptionsMenu.vol)
			AudioListener.volume = OptionsMenu.vol;
		// The show flag sets the visibility of all six menu labels.
		optionstext.enabled = videoOptions.enabled = viewcontrol.enabled = inventorytext.enabled = resume.enabled = save.enabled = show;
		// Effects are reapplied every frame while the menu is open, so toggles show at once.
		if(show)
			ApplyOptions();
	}

	void SaveQuit()
	{
		Time.timeScale = 1;
		// The overlay is moved onto the crosshair's layer before the game is saved.
		blackThing.enabled = true;
		blackThing.gameObject.layer = GetComponent<InterAction>().crosshair.layer;
		GetComponent<SaveGame>().SaveTheGame(true);
		Cursor.lockState = CursorLockMode.None;
		Cursor.visible = true;
		GUI.FocusControl("null");
		show = false;
	}

	void DoResume()
	{
		// Firing is blocked for 0.1 seconds after resuming.
		playerLife.GetComponent<vp_FPSPlayer>().CurrentShooter.PreventFiring(0.1f);
		Time.timeScale = 1;
		// The cursor is locked again only when the inventory is not open.
		if(!GetComponent<Inventory>().show)
		{
			Cursor.lockState = CursorLockMode.Locked;
			Cursor.visible = false;
		}
		// The coroutine is started by name, so the string must match a method on InterAction.
		GetComponent<InterAction>().StartCoroutine("dero");
		GUI.FocusControl("null");
		show = false;
	}
}
