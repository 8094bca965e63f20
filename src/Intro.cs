/*
 * Drives the intro camera. Awake copies every saved PlayerPrefs setting into the static
 * OptionsMenu fields and applies quality and vsync. Start mutes audio briefly. Update turns the
 * camera toward targetPosition. When it is close enough, or the player skips, Update shows
 * introText, sends ResetPos to cMenu and stores SeenIntro as 1. Returning players take the skip
 * path every frame, so menus and text are sped up at once.
 */
using UnityEngine;
using System.Collections;

public class Intro : MonoBehaviour {
	
	private Transform thisTransform;
	
	public Transform targetPosition;
	
	public GameObject introText;
	
	public ControllerMenu cMenu;
	
	public float speed = 0.2f;
	
	public float targetAngle = 10f;
	
	private void Awake () {
		Options.peacefulMode = false;
		Application.targetFrameRate = 144;
		gameObject.AddComponent<ResHelper>();
		// Each setting is copied only when its key exists; a missing key keeps OptionsMenu's
		// default.
		if(PlayerPrefs.HasKey("MouseSens"))
			OptionsMenu.sens = PlayerPrefs.GetFloat("MouseSens");
		if(PlayerPrefs.HasKey("MouseInvertY")){
			if(PlayerPrefs.GetInt("MouseInvertY") == 1)
				OptionsMenu.invert = true;
			else
				OptionsMenu.invert = false;
		}
		if(PlayerPrefs.HasKey("SndVolume")){
			OptionsMenu.vol = PlayerPrefs.GetFloat("SndVolume");
		}
		if(PlayerPrefs.HasKey("CamFOV")){
			OptionsMenu.hFOV = PlayerPrefs.GetFloat("CamFOV");
		}
		if(PlayerPrefs.HasKey("TheDifficulty")){
			OptionsMenu.difficulty = PlayerPrefs.GetInt("TheDifficulty");
		}
		if(PlayerPrefs.HasKey("Qwerty")){
			OptionsMenu.qwerty = PlayerPrefs.GetInt("Qwerty");
		}
		if(PlayerPrefs.HasKey("Crosshair")){
			OptionsMenu.crosshair = PlayerPrefs.GetInt("Crosshair");
		}
		if(PlayerPrefs.HasKey("GamQuality")){
			OptionsMenu.quality = PlayerPrefs.GetInt("GamQuality");
			QualitySettings.SetQualityLevel(OptionsMenu.quality);
		} else {
			// With no saved quality, OptionsMenu.quality's default is still applied.
			QualitySettings.SetQualityLevel(OptionsMenu.quality);
		}
		if(PlayerPrefs.HasKey("Vsync")){
			OptionsMenu.vsync = PlayerPrefs.GetInt("Vsync");
			QualitySettings.vSyncCount = OptionsMenu.vsync;
		} else {
			// The default vsync of 1 is applied to QualitySettings only; OptionsMenu.vsync is left
			// unchanged.
			QualitySettings.vSyncCount = 1;
		}
		if(PlayerPrefs.HasKey("SubLanguage")){
			OptionsMenu.subLanguage = PlayerPrefs.GetInt("SubLanguage");
		}
		if(PlayerPrefs.HasKey("Brightness")){
			OptionsMenu.colorChoice = PlayerPrefs.GetInt("Brightness");
		}
		if(PlayerPrefs.HasKey("Bloom")){
			OptionsMenu.bloom = PlayerPrefs.GetInt("Bloom");
		}
		if(PlayerPrefs.HasKey("DepthField")){
			OptionsMenu.dof = PlayerPrefs.GetInt("DepthField");
		}
		if(PlayerPrefs.HasKey("FXAA")){
			OptionsMenu.fxaa = PlayerPrefs.GetInt("FXAA");
		}
		if(PlayerPrefs.HasKey("SSAO")){
			OptionsMenu.ssao = PlayerPrefs.GetInt("SSAO");
		}
		if(PlayerPrefs.HasKey("MotionBlur")){
			OptionsMenu.mblur = PlayerPrefs.GetInt("MotionBlur");
		}
		if(PlayerPrefs.HasKey("FilmGrain")){
			OptionsMenu.noise = PlayerPrefs.GetInt("FilmGrain");
		}
		if(PlayerPrefs.HasKey("Autoplay")){
			OptionsMenu.autoplay = PlayerPrefs.GetInt("Autoplay");
		}
		if(PlayerPrefs.HasKey("Crouch")){
			OptionsMenu.toggleCrouch = PlayerPrefs.GetInt("Crouch");
		}
		if(PlayerPrefs.HasKey("Tooltips")){
			OptionsMenu.toolTips = PlayerPrefs.GetInt("Tooltips");
		}
		if(PlayerPrefs.HasKey("MouseSensY")){
			OptionsMenu.sensy = PlayerPrefs.GetFloat("MouseSensY");
		}
		if(PlayerPrefs.HasKey("VLights")){
			OptionsMenu.vlights = PlayerPrefs.GetInt("VLights");
		}
		if(PlayerPrefs.HasKey("PGender")){
			OptionsMenu.isMale = PlayerPrefs.GetInt("PGender");
		} else {
			// With no saved gender, one is picked 50/50 on each launch and is not stored here.
			if(Random.value < 0.5f) OptionsMenu.isMale = 1;
			else OptionsMenu.isMale = 0;
		}
		thisTransform = transform;
		AudioListener.pause = false;
		if(PlayerPrefs.GetInt("SeenIntro") == 1){
			Destroy(GameObject.Find("IntroEyeOpen"));
		}
	}
	
	
	private IEnumerator Start () {
		// Audio stays silent for the first 0.25 seconds, then goes to the saved volume.
		AudioListener.volume = 0;
		yield return new WaitForSeconds(0.25f);
		AudioListener.volume = OptionsMenu.vol;
	} 


	private void Update () {
		
		// The cursor is unlocked every frame; it is shown only when no controller is in use.
		Cursor.lockState = CursorLockMode.None;
		if(!ControllerCheck.isController){
			Cursor.visible = true;
		}

		Vector3 pos = targetPosition.position;
		Quaternion targetRotation = Quaternion.LookRotation(pos - thisTransform.position, Vector3.up);
		// With targetAngle 10, the text appears once the camera is within 10 degrees of facing the
		// target. The else branch runs only while the text is hidden, so turning stops after that.
		if (Quaternion.Angle (thisTransform.rotation, targetRotation) < targetAngle && !introText.activeSelf) {
			introText.SetActive (true);
			print (thisTransform.eulerAngles);
			cMenu.SendMessage("ResetPos");
			PlayerPrefs.SetInt("SeenIntro",1);
		} else if (!introText.activeSelf) {
			// The fraction per frame is deltaTime*speed; at 60 fps and speed 0.2 that is about
			// 0.0033. The turn eases and slows as it nears the target.
			thisTransform.rotation = Quaternion.Slerp (thisTransform.rotation, targetRotation, Time.deltaTime * speed);
		}
		
		if (Input.GetKeyDown (KeyCode.Alpha5) && Application.isEditor | InterAction.isBug) {
			Application.CaptureScreenshot ("xanadu.png", 4);
		}

		// Key skips are ignored during the first second after load. A stored SeenIntro of 1
		// triggers the skip without input.
		if ((Input.GetKeyDown (KeyCode.Return) && Time.timeSinceLevelLoad > 1) || (Input.GetKeyDown (KeyCode.Escape) && Time.timeSinceLevelLoad > 1) || PlayerPrefs.GetInt ("SeenIntro") == 1 || (cInput.GetKeyDown ("Pause") && Time.timeSinceLevelLoad > 1)) {
			if(Quaternion.Angle (thisTransform.rotation, targetRotation) == 0){
				return;
			} else {
				// Skipping snaps the camera to a fixed angle. It also cuts the AspectCorrectText
				// speed and every "Finish"-tagged Menu's speed and waitTime to 0.01, so they
				// finish at once.
				PlayerPrefs.SetInt("SeenIntro",1);
				if (introText.activeSelf)
					return;
				introText.SetActive (true);
				cMenu.SendMessage("ResetPos");
				introText.GetComponent<AspectCorrectText>().speed = 0.01f;
				thisTransform.eulerAngles = new Vector3 (11.5f, 179.9f, 359.7f);
				GameObject[] menus = GameObject.FindGameObjectsWithTag ("Finish");
				for (int i = 0; i < menus.Length; i++) {
					menus [i].GetComponent<Menu> ().speed = 0.01f;
					menus [i].GetComponent<Menu> ().waitTime = 0.01f;
				}
				// The eye-open object is removed only after the first second.
				if (GameObject.Find ("IntroEyeOpen") && Time.timeSinceLevelLoad > 1) {
					Destroy (GameObject.Find ("IntroEyeOpen"));
				}
			}
		}
	}

}
