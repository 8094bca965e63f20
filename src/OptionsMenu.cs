/*
 * Runs one row of an options menu drawn with GUIText, where myType names the method of this class
 * that the row drives. DoStuff calls that method by name through StartCoroutine with false every
 * frame, which only redraws the label from the current value. Input calls it with true, which
 * steps the value in the direction held in dir, wraps it, saves it to PlayerPrefs and redraws.
 * Most settings are static fields, so all rows share them and other scripts read them directly, as
 * PlayerLife does with difficulty. Input comes from the mouse (left click steps forward, right
 * click steps back), the "MenuJoyYx" axis with a repeat delay, and cInput's "Flashlight" key.
 */
using UnityEngine;
using System.Collections;
using System;


public class OptionsMenu : MonoBehaviour
{
	
	/// <summary>
	/// Must exactly match the name of one of the (bool once) methods below, because it is passed to
	/// StartCoroutine as a string.
	/// </summary>
	public string myType;
	public Color hoverColor;
	private Color defColor;
	public Camera weaponCam;
	public GameObject theGame;
	/// <summary>
	/// Step direction for the next change: true comes from a left click or the axis pushed to -0.8
	/// or lower, and most handlers then increment.
	/// </summary>
	private bool dir = true;
	/// <summary>
	/// Fixed vertical offset added to the row's computed height in Update.
	/// </summary>
	private float addi = -20;
	/// <summary>
	/// Index into Screen.resolutions for the selected resolution, shared by the resolution rows.
	/// </summary>
	public static int wRes;
	/// <summary>
	/// Cached by FullScreen so that ApplyRes keeps the current window mode when it changes
	/// resolution.
	/// </summary>
	private static bool isFullScreen;
	public static int ssao;
	public static int mblur;
	public static int fxaa;
	public static int isMale;
	public static int difficulty = 2;
	public static int vsync = 1;
	public static int quality = 2;
	public static int vlights = 1;
	public static int bloom = 1;
	public static int dof = 1;
	public static int noise = 1;
	public static int autoplay = 1;
	public static int toggleCrouch = 1;
	public static int toolTips = 1;
	public static bool invert;
	public static float vol = 1f;
	public static float sens = 5f;
	public static float sensy = 5f;
	public static int crosshair = 1;
	public static int subLanguage = 1;
	public static int colorChoice = 5;
	public static float hFOV = 90;
	public static int qwerty = 1;
	public int addBy = 25;
	public float addHeight;
	public int posy;
	private bool isOver;
	public OptionsMenu[] optionsItems;
	public Menu[] menuItems;
	/// <summary>
	/// Time left before the next step is allowed; Update counts it down with unscaled time so it
	/// still runs while the game is paused.
	/// </summary>
	private float m_timer = 0f;
	private float timerDuration = 0.225f;
	/// <summary>
	/// Set while the axis is held, so that only the first step waits the longer waitTime and later
	/// repeats use timerDuration.
	/// </summary>
	private bool busyy;
	private float waitTime = 0.35f;
	/// <summary>
	/// First index of Screen.resolutions that is not below 800 x 600; ResChange never selects
	/// anything lower.
	/// </summary>
	private int wResMin;

	void Awake ()
	{
		defColor = new Color(0.821f, 0.821f, 0.821f);

		GetComponent<GUIText>().material.color = defColor;

		// Draws the label once before the first frame.
		DoStuff ();
		
		// Sets wRes to the index of the current screen size and raises it to wResMin whenever it
		// falls below. For example, with 640x480, 800x600 and 1920x1080 on a 1920x1080 screen: at
		// i=0 wResMin becomes 1 and wRes is raised to 1, and at i=2 wRes becomes 2.
		for (int i = 0; i < Screen.resolutions.Length; i++) 
		{

			if(Screen.height == Screen.resolutions[i].height && Screen.width == Screen.resolutions[i].width)
			{
					
				wRes = i;

			}

			if(Screen.resolutions[i].width < 800 && Screen.resolutions[i].height < 600)
			{

				wResMin = i + 1;

			}

			if(wRes < wResMin)
			{

				wRes = wResMin;

			}
			
		}
		// Moves this row down by two row heights, because Update multiplies posy by addBy.
		posy += 2;

		if(GetComponent<AudioSource>())
		{
			GetComponent<AudioSource>().ignoreListenerPause = true;
		}

		QualitySettings.maxQueuedFrames = 0;

	}
	
	void Update ()
	{
		
		// Once the cursor is locked again (back in play), the whole menu is removed.
		if(Cursor.lockState == CursorLockMode.Locked)
		{
			Destroy(transform.parent.gameObject);
		}

		// Row spacing shrinks on narrow screens. For example, posy 3 at a width of 1280 gives 23*3
		// = 69, so the label sits at y offset 49 after addi is added.
		if(Screen.width < 1024)
		{
			addBy = 20;
		} else {
			addBy = 23;
		}

		addHeight = addBy*posy;

		GetComponent<GUIText>().pixelOffset = new Vector2(0, addHeight + addi);

		// Redraws every frame so that a change made by another row or script shows at once.
		DoStuff ();
		
		// The label is still refreshed while the overlay is open, but all input is ignored.
		if(SteamManager.isOverlay)
		{

			return;

		}

		if(Input.GetAxisRaw("MenuJoyYx") != 0) {
			// The first step after pushing the stick waits waitTime (0.35 s) and later repeats
			// wait timerDuration (0.225 s). The timer still resets when this row is not hovered,
			// so all rows stay in step.
			if(Input.GetAxisRaw("MenuJoyYx") <= -0.8f && m_timer <= 0)
			{
				if(isOver)
				{

					if(GetComponent<AudioSource>())
					{
						GetComponent<AudioSource>().Play();
					}

					dir = true;
					StartCoroutine(myType, true);
					// On the joystick, a resolution change is applied at once, while a mouse click
					// (OnMouseDown) only changes the selection.
					if(myType == "ResChange")
					{
						ApplyRes(true);
					}
				}

				m_timer = timerDuration;

				if(!busyy)
				{
					busyy = true;
					m_timer = waitTime;
				}

			}
			else if(Input.GetAxisRaw("MenuJoyYx") >= 0.8f && m_timer <= 0)
			{
				if(isOver)
				{

					if(GetComponent<AudioSource>())
					{
						GetComponent<AudioSource>().Play();
					}
					dir = false;
					StartCoroutine(myType, true);
					if(myType == "ResChange")
					{
						ApplyRes(true);
					}
				}

				m_timer = timerDuration;

				if(!busyy)
				{
					busyy = true;
					m_timer = waitTime;
				}
			}
		}
		// Only an axis value of exactly zero counts as released, which clears the delay so that
		// the next push steps at once.
		if(Input.GetAxisRaw("MenuJoyYx") == 0)
		{

			busyy = false;
			m_timer = 0;

		}
		
		m_timer -= Time.unscaledDeltaTime;

		if(isOver)
		{

			if(cInput.GetKeyDown("Flashlight"))
			{
				
				if(GetComponent<AudioSource>())
				{
					GetComponent<AudioSource>().Play();
				}
				
				dir = false;
				StartCoroutine(myType, true);
				if(myType == "ResChange")
				{
					ApplyRes(true);
				}

			}

		}

	}

	private void DoStuff ()
	{
		StartCoroutine (myType, false);
	}

	/// <summary>
	/// Same as OnMouseDown, but also applies a resolution pick immediately.
	/// </summary>
	void OnMouseDown2 ()
	{	
		OnMouseDown ();
	
		if (myType == "ResChange")
		{
			ApplyRes (true);
		}
	}
	
	void OnMouseOver()
	{
		isOver = true;
		
		// Hovering marks this row as the one that receives joystick and key input.
		GetComponent<GUIText>().material.color = hoverColor;
		
		if (Input.GetMouseButtonDown(1))
		{
			if(m_timer <= 0)
			{
				dir = false;
				StartCoroutine (myType, true);
				m_timer = timerDuration;
			}
		}

		// Clears the hover state of every other row and menu item, so that only one row reacts to
		// input.
		for(int i = 0; i < optionsItems.Length; i++)
		{
			if (optionsItems[i] != this)
			{
				optionsItems[i].SendMessage("OnMouseExit", SendMessageOptions.DontRequireReceiver);
			}
		}

		for(int i = 0; i < menuItems.Length; i++)
		{
			menuItems[i].SendMessage("OnMouseExit", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void OnMouseEnter ()
	{

		if(GetComponent<AudioSource>())
		{
			GetComponent<AudioSource>().Play();
		}

		GetComponent<GUIText>().material.color = hoverColor;
	}

	void OnMouseDown ()
	{	

		if(m_timer <= 0)
		{
			dir = true;
			StartCoroutine (myType, true);
			m_timer = timerDuration;
		}

	}
	
	void OnMouseExit ()
	{

		isOver = false;
		GetComponent<GUIText>().material.color = defColor;

	}

	/// <summary>
	/// Steps wRes through Screen.resolutions and wraps between wResMin and the last entry. It
	/// returns early in the editor, where the label is never set.
	/// </summary>
	void ResChange (bool once)
	{

		if (Application.isEditor)
		{
			return;
		}

		if (once)
		{

			if(dir)
			{

				wRes++;
		
			} else {
			
				wRes--;

			}

			if (wRes > Screen.resolutions.Length - 1) {
			
				wRes = wResMin;
			
			}

			if (wRes < wResMin) {
				
				wRes = Screen.resolutions.Length - 1;
			
			}

		}
		
		GetComponent<GUIText>().text = Screen.resolutions [wRes].width + " x " + Screen.resolutions [wRes].height;
		
	}

	/// <summary>
	/// While in fullscreen, waits frame by frame until the current resolution equals the selected
	/// one, then selects the entry one lower and switches to windowed mode.
	/// </summary>
	private IEnumerator Check ()
	{
		
		while (Screen.fullScreen)
		{
			if (Screen.currentResolution.width == Screen.resolutions[wRes].width)
			{
				if (Screen.currentResolution.height == Screen.resolutions[wRes].height)
				{
					wRes--;
					Screen.SetResolution (Screen.resolutions[wRes].width, Screen.resolutions[wRes].height, false);
					break;
				}
			}
			yield return null;
		}
		
	}


	/// <summary>
	/// Toggles fullscreen at the selected resolution; the label then reflects Screen.fullScreen as
	/// read here.
	/// </summary>
	void FullScreen (bool once)
	{

		if (once)
		{
			Screen.SetResolution (Screen.resolutions[wRes].width, Screen.resolutions[wRes].height, !Screen.fullScreen);
		}
		
		isFullScreen = Screen.fullScreen;
		
		if(Screen.fullScreen)
		{

			GetComponent<GUIText>().text = "Fullscreen";

		} else {

			GetComponent<GUIText>().text = "Windowed";

		}

	}


	/// <summary>
	/// Changes to the selected resolution. The label is shown only while the screen size differs
	/// from the selection, so it works as a pending-apply prompt.
	/// </summary>
	void ApplyRes (bool once)
	{

		if (Application.isEditor)
		{
			return;
		}

		if (once)
		{

			Screen.SetResolution (Screen.resolutions[wRes].width, Screen.resolutions[wRes].height, isFullScreen);
			
		}

		if (Screen.height == Screen.resolutions[wRes].height && Screen.width == Screen.resolutions[wRes].width)
		{
			
			GetComponent<GUIText>().enabled = false;
			
		} else {

			GetComponent<GUIText>().enabled = true;

		}

		
	}

	/// <summary>
	/// Cycles between 0 and 1 with wrap. The "Half" text appears only if vsync is set to 2
	/// somewhere else. vSyncCount is reapplied on every refresh, including refreshes without a
	/// change.
	/// </summary>
	void ChangeVsync (bool once)
	{	
		
		if (once)
		{
			if(dir)
			{
			
				vsync++;
			
			} else {
			
				vsync--;
			
			}

    		if (vsync < 0)
    		{
	    		vsync = 1;
    		}

    		if (vsync > 1)
    		{
    			vsync = 0;
    		}
			
			PlayerPrefs.SetInt ("Vsync", vsync);
		}
			
    	QualitySettings.vSyncCount = vsync;
				
			if (vsync == 1)
			{
				GetComponent<GUIText>().text = "V-Sync: On";
			}
			if (vsync == 0)
			{
				GetComponent<GUIText>().text = "V-Sync: Off";
			}
			if (vsync == 2)
			{
				GetComponent<GUIText>().text = "V-Sync: Half";
			}
		
		}
		
		/// <summary>
		/// Cycles the quality level between 0 and 4 with wrap, and labels each level by its shadow
		/// setting.
		/// </summary>
		void ChangeQuality (bool once)
		{
			if (once)
			{
				if(dir)
				{
			
					quality++;
			
				} else {
			
					quality--;
			
				}

				if(quality > 4)
				{
				
					quality = 0;
				
				}

				if(quality < 0)
				{
				
					quality = 4;
				
				}

				QualitySettings.SetQualityLevel (quality);

				PlayerPrefs.SetInt ("GamQuality", quality);
			}

			switch (quality)
			{
				
			case 0:
					GetComponent<GUIText>().text = "Shadows: Off";
				break;
			case 1:
					GetComponent<GUIText>().text = "Shadows: Low";
				break;
			case 2:
					GetComponent<GUIText>().text = "Shadows: Medium";
				break;
			case 3:
					GetComponent<GUIText>().text = "Shadows: High";
				break;
			case 4:
					GetComponent<GUIText>().text = "Shadows: Very High";
				break;
			default:
				break;
			}
		}

		/// <summary>
		/// Steps the field of view by one degree between 70 and 120 with wrap: 120 + 1 goes to 70
		/// and 70 - 1 goes to 120.
		/// </summary>
		void FOV (bool once)
		{
			if (once)
			{
                if(dir)
				{
				
					hFOV++;
				
				} else {
				
					hFOV--;
				
				}

                if (hFOV > 120)
                {
                    hFOV = 70;
                }

                if (hFOV < 70)
                {
                    hFOV = 120;
                }

				PlayerPrefs.SetFloat ("CamFOV", hFOV);
			}


			GetComponent<GUIText>().text = "Field of View: " + Mathf.Round (hFOV);
			
		}

		/// <summary>
		/// Cycles between 0 and 4 with wrap; 0 (Peaceful) is the value PlayerLife checks to set
		/// peaceful mode.
		/// </summary>
		void ChangeDiff (bool once)
		{
			if (once)
			{
				if(dir)
				{
				
					difficulty++;
				
				} else {
				
					difficulty--;
				
				}

				if(difficulty > 4)
				{
					
					difficulty = 0;
					
				}
				
				if(difficulty < 0)
				{
					
					difficulty = 4;
					
				}

				PlayerPrefs.SetInt ("TheDifficulty", difficulty);
			}

			switch (difficulty)
			{

			case 0:
				GetComponent<GUIText>().text = "Difficulty: Peaceful";
				break;
			case 1:
				GetComponent<GUIText>().text = "Difficulty: Easy";
				break;
			case 2:
				GetComponent<GUIText>().text = "Difficulty: Normal";
				break;
			case 3:
				GetComponent<GUIText>().text = "Difficulty: Hard";
				break;
			case 4:
				GetComponent<GUIText>().text = "Difficulty: Ironman";
				break;
			default:
				break;
			}

		}

		void InvertY (bool once)
		{

			if (once)
			{
			
				invert = !invert;
				
				if (invert)
				{
					PlayerPrefs.SetInt("MouseInvertY", 1);
				} else {
					PlayerPrefs.SetInt("MouseInvertY", 0);
				}
			}

			if (invert == false)
			{

				GetComponent<GUIText>().text = "Invert Y-axis: Off";
	
			} else {
			
				GetComponent<GUIText>().text = "Invert Y-axis: On";

			}
		}

		/// <summary>
		/// Steps by 0.1 with wrap: 1.0 - 0.1 = 0.9 becomes 20, and 20 + 0.1 becomes 1. The rounding
		/// to one decimal removes float drift, so 5 + 0.1 is stored and shown as 5.1.
		/// </summary>
		void MouseSens (bool once)
		{
			if (once)
			{
				if(dir)
				{
			
					sens += 0.1f;
			
				} else {
			
					sens -= 0.1f;
			
				}

				if(sens < 1)
				{
				
					sens = 20;
				
				}

				if(sens > 20)
				{
				
					sens = 1;
				
				} 

				sens = Mathf.Round(sens * 10.0f) / 10.0f;
				PlayerPrefs.SetFloat("MouseSens", sens);
			}

			GetComponent<GUIText>().text = "Look Sensitivity X Axis: " + sens;

		}
		
		void MouseSensY (bool once)
		{
			if (once)
			{
				if(dir)
				{
					
					sensy += 0.1f;
					
				} else {
					
					sensy -= 0.1f;
					
				}

				if(sensy < 1)
				{
					
					sensy = 20;
					
				}
				
				if(sensy > 20)
				{
					
					sensy = 1;
					
				} 
				sensy = Mathf.Round(sensy * 10.0f) / 10.0f;
				PlayerPrefs.SetFloat("MouseSensY", sensy);
			}
			
			GetComponent<GUIText>().text = "Look Sensitivity Y Axis: " + sensy;
			
		}

		/// <summary>
		/// Wraps by comparing rounded tenths: 1.0 + 0.1 rounds to 11 and becomes 0, and 0 - 0.1
		/// rounds to -1 and becomes 1. Clamp then holds small drift inside 0 to 1. The label shows
		/// 0 to 10, and the listener volume is set on every refresh.
		/// </summary>
		void SoundVol (bool once)
		{
			if (once)
			{


			if(dir)
			{
				
				vol += 0.1f;

			} else {

				vol -= 0.1f;
				
			}

			if(Mathf.Round(vol * 10) > 10)
			{

				vol = 0;

			}

			if(Mathf.Round(vol * 10) < 0)
			{
				
				vol = 1;

			}

			vol = Mathf.Clamp (vol, 0, 1);

			PlayerPrefs.SetFloat("SndVolume", vol);

			}

			GetComponent<GUIText>().text = "Sound Volume: " + Mathf.Round (vol * 10);

			AudioListener.volume = vol;


		}

		void ChangeKey (bool once)
		{

			if(once)
			{

				// Flips between 1 and 0, provided the value starts as one of them; the same holds
				// for the other 1 - x toggles below.
				qwerty = 1 - qwerty;

				PlayerPrefs.SetInt("Qwerty", qwerty);
			}

			if (qwerty == 1)
			{

				GetComponent<GUIText>().text = "Keyboard Layout: QWERTY";

			} else {

				GetComponent<GUIText>().text = "Keyboard Layout: AZERTY";

			}
			
		}
		
		void Crosshair (bool once)
		{
			if(once)
			{
				
				crosshair = 1 - crosshair;
				
				PlayerPrefs.SetInt("Crosshair", crosshair);
			}
			
			if (crosshair == 1)
			{
				
				GetComponent<GUIText>().text = "Crosshair: On";
				
			} else {
				
				GetComponent<GUIText>().text = "Crosshair: Off";
				
			}
			
		}

		/// <summary>
		/// Keeps the value between 1 and 6 with wrap in both directions; 6 means subtitles off.
		/// </summary>
		void SubLang (bool once)
		{
			if(once)
			{

				if(dir)
				{

					subLanguage ++;
					if(subLanguage == 7)
					{
						subLanguage ++;
					}
				} else {

					subLanguage --;
					if(subLanguage == 7)
					{
						subLanguage --;
					}
				}

				if(subLanguage < 1)
				{
					subLanguage = 6;
				}
				
				if(subLanguage > 6)
				{
					subLanguage = 1;
				}
				
				PlayerPrefs.SetInt("SubLanguage", subLanguage);


			}

			
			if (subLanguage == 1)
			{
				
				GetComponent<GUIText>().text = "Audiolog Subtitles: English";
				
			} else if (subLanguage == 2)  {
				
				GetComponent<GUIText>().text = "Audiolog Subtitles: Chinese (Simplified)";

			} else if (subLanguage == 3)  {

				GetComponent<GUIText>().text = "Audiolog Subtitles: Russian";
				
			} else if (subLanguage == 4)  {
				
				GetComponent<GUIText>().text = "Audiolog Subtitles: German";
				
			} else if (subLanguage == 5)  {
				
				GetComponent<GUIText>().text = "Audiolog Subtitles: French";
				
			} else if (subLanguage == 6)  {

				GetComponent<GUIText>().text = "Audiolog Subtitles: Off";
				
			}

		}

		void ColorBright (bool once)
		{
			gameObject.SetActive(false);

			// Cycles between 0 and 9 with wrap; the label shows the value plus one, so 1 to 10.
			if(once)
			{
				if(dir)
				{
					colorChoice++;
				} else {
					colorChoice--;
				}
				if(colorChoice > 9)
				{
					colorChoice = 0;
				}
				if(colorChoice < 0)
				{
					colorChoice = 9;
				}

				colorChoice = Mathf.Clamp(colorChoice, 0, 9);

				PlayerPrefs.SetInt("Brightness", colorChoice);
				

			}

			GetComponent<GUIText>().text = "Brightness: " + (colorChoice + 1);

		}

		void ChangeBloom (bool once)
		{
			if(once)
			{
				
				bloom = 1 - bloom;
				
				PlayerPrefs.SetInt("Bloom", bloom);
			}
			if (bloom == 1)
			{

				GetComponent<GUIText>().text = "Bloom: On";

			} else {
				
				GetComponent<GUIText>().text = "Bloom: Off";

			}
			
		}

		void ChangeLights (bool once)
		{
			if(once)
			{
				
				vlights = 1 - vlights;
				
				PlayerPrefs.SetInt("VLights", vlights);
			}
			if (vlights == 1)
			{
				
				GetComponent<GUIText>().text = "Volumetric Lighting: On";
				
			} else {
				
				GetComponent<GUIText>().text = "Volumetric Lighting: Off";
				
			}
			
		}

		/// <summary>
		/// 0 is off, 1 is FXAA and 2 is SMAA, with wrap in both directions.
		/// </summary>
		void ChangeAA (bool once)
		{
			if(once)
			{

				if(dir)
				{

					fxaa ++;

				} else {

					fxaa --;

				}

				if(fxaa > 2)
				{

					fxaa = 0;

				} else if(fxaa < 0)
				{
					fxaa = 2;

				}

				PlayerPrefs.SetInt("FXAA", fxaa);
			}

			if(fxaa == 1)
			{


				GetComponent<GUIText>().text = "Anti-Aliasing: FXAA";
				
			}
			
			if(fxaa == 2)
			{

				GetComponent<GUIText>().text = "Anti-Aliasing: SMAA";
				
			} else if(fxaa == 0) {


				GetComponent<GUIText>().text = "Anti-Aliasing: Off";

			}
			
		}

		void ChangeDepthField (bool once)
		{
			if(once)
			{
				
				dof = 1 - dof;
				
				PlayerPrefs.SetInt("DepthField", dof);
			}
			if (dof == 1)
			{
				
				GetComponent<GUIText>().text = "Depth of Field: On";
				
			} else {
				
				GetComponent<GUIText>().text = "Depth of Field: Off";
				
			}
			
		}

		void ChangeSSAO (bool once)
		{
			if(once)
			{
				
				ssao = 1 - ssao;
				
				PlayerPrefs.SetInt("SSAO", ssao);
			}
			if (ssao == 1)
			{
				
				GetComponent<GUIText>().text = "SSAO: On";
				
			} else {
				
				GetComponent<GUIText>().text = "SSAO: Off";
				
			}
			
		}
		
		void ChangeBlur (bool once)
		{
			if(once)
			{
				
				mblur = 1 - mblur;
				
				PlayerPrefs.SetInt("MotionBlur", mblur);
			}
			if (mblur == 1)
			{
				
				GetComponent<GUIText>().text = "Motion Blur: On";
				
			} else {
				
				GetComponent<GUIText>().text = "Motion Blur: Off";
				
			}
			
		}

		void ChangeFilm (bool once)
		{
			if(once)
			{
				
				noise = 1 - noise;
				
				PlayerPrefs.SetInt("FilmGrain", noise);
			}
			if (noise == 1)
			{
				
				GetComponent<GUIText>().text = "Film Grain: On";
				
			} else {
				
				GetComponent<GUIText>().text = "Film Grain: Off";
				
			}
			
		}
		
		void Alog (bool once)
		{
			if(once)
			{
				
				autoplay = 1 - autoplay;
				
				PlayerPrefs.SetInt("Autoplay", autoplay);
			}
			if (autoplay == 1)
			{
				
				GetComponent<GUIText>().text = "Auto-play Audiologs: On";
				
			} else {
				
				GetComponent<GUIText>().text = "Auto-play Audiologs: Off";
				
			}
			
		}

		void ITooltips (bool once)
		{
			if (once)
			{
			
				// The direction is reversed here: a forward step (dir true) decrements. The range
				// is 0 to 2 with wrap.
				if (!dir)
				{
					toolTips ++;
					
				} else {
					
					toolTips --;
					
				}
				
				if (toolTips > 2)
				{
					toolTips = 0;
					
				} else if (toolTips < 0) {
					toolTips = 2;
					
				}
			
				PlayerPrefs.SetInt ("Tooltips", toolTips);
			}
			
			if (toolTips == 1)
			{
			
				GetComponent<GUIText>().text = "Interaction Key & Hints: Enabled";
				
			} else if (toolTips == 0) {
			
				GetComponent<GUIText>().text = "Interaction Key & Hints: Key Prompt Only";
				
			} else if (toolTips == -1) {
			
				GetComponent<GUIText>().text = "Interaction Key & Hints: Hand Prompt Only";
				
			} else if (toolTips == 2) {

				GetComponent<GUIText>().text = "Interaction Key & Hints: Disabled";

			} 
			
		}

		void Crouch (bool once)
		{
			if(once)
			{
				
				toggleCrouch = 1 - toggleCrouch;
				
				PlayerPrefs.SetInt("Crouch", toggleCrouch);
			}
			if (toggleCrouch == 1)
			{
				
				GetComponent<GUIText>().text = "Toggle Crouch: On";
				
			} else {
				
				GetComponent<GUIText>().text = "Toggle Crouch: Off";
				
			}
			
		}
		
		/// <summary>
		/// Loads the "Controls" scene on top of the current one. When the time scale is not 1, the
		/// menu is destroyed at once. Otherwise it is moved 20000 units up, out of view, and
		/// destroyed after 0.25 s.
		/// </summary>
		void ViewControls (bool once)
		{
			if(once)
			{

				Application.LoadLevelAdditive ("Controls");

				if (Time.timeScale != 1)
				{

					Destroy(transform.parent.gameObject);

				} else {
			
					transform.parent.position += Vector3 .up * 20000;
					
					Destroy (transform.parent.gameObject, 0.25f);

				}

			}

		}

		void Gender (bool once)
		{

			if (once)
			{

				isMale = 1 - isMale;

				PlayerPrefs.SetInt("PGender", isMale);
			}

			if (isMale == 1)
			{

				GetComponent<GUIText>().text = "Player Character: Male";

			} else {

				GetComponent<GUIText>().text = "Player Character: Female";

			}

		}
		
	}
