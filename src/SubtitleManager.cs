/*
 * Plays one audio log with timed, multi-language subtitles. Awake prepares the text arrays and
 * registers this AudioSource with StoredLogs. PlaySubtitle is started from outside and restarts
 * itself by name once per subtitle line, and ResetSubs stops it. Update keeps the layer,
 * visibility, font size and countdown status text in step with the game, and CheckLanguage swaps
 * the active text array and fonts according to OptionsMenu.subLanguage.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof(AudioSource))]
public class SubtitleManager : MonoBehaviour {

	public AudioClip voiceClip;
	public GUIText subGUI;
	/// <summary>
	/// Every GUIText under subGUI, including subGUI itself; these are drawn black behind the white
	/// main text.
	/// </summary>
	GUIText[] shadows;

	AudioSource thisAudio;

	string[] subText;
	public string[] subTextEng;
	public string[] subTextChn;
	[TextArea(2, 10)]
	public string[] subTextLat;
	[TextArea(2, 10)]
	public string[] subTextFr;
	public string[] subTextRu;
	/// <summary>
	/// Start time in seconds of each subtitle line; textTimes[i] is when subText[i] appears.
	/// </summary>
	public float[] textTimes;

	public GameObject xhair;

	public int fontSize;
	public float vol = 0.5f;
	public int thisIndex;

	public StoredLogs storedLogs;
	Life playerLife;

	public Font engFont;
	public Font chnFont;
	public Font ruFont;

	public bool overrideEnd;
	/// <summary>
	/// Index of the next line to show. 0 means not started, and 999 means finished early.
	/// </summary>
	int currentTime;

	public GUIText subStatus;
	public GUIText subStatus2;
	public GUIText subStatus3;
	public GUIText subStatus4;
	public GUIText subStatus5;
	public string logName;

	Camera weaponCam;

	void Awake () {
		for(int i = 0; i < subTextEng.Length; i++){
			// A literal "NEWLINE" in the inspector text becomes a real line break.
			subTextEng[i] = subTextEng[i].Replace("NEWLINE", "\n");
		}
		for(int i = 0; i < subTextChn.Length; i++){
			subTextChn[i] = subTextChn[i].Replace("NEWLINE", "\n");
		}
		for(int i = 0; i < subTextRu.Length; i++){
			subTextRu[i] = subTextRu[i].Replace("NEWLINE", "\n");
		}
		for(int i = 0; i < subTextLat.Length; i++){
			subTextLat[i] = subTextLat[i].Replace("NEWLINE", "\n");
		}
		for(int i = 0; i < subTextFr.Length; i++){
			subTextFr[i] = subTextFr[i].Replace("NEWLINE", "\n");
		}
		weaponCam = Camera.main.transform.FindChild("WeaponCamera").GetComponent<Camera>();
		GetComponent<AudioSource>().clip = voiceClip;

		if(!overrideEnd){
			// Unless overridden, the last line is timed to appear 0.4 s before the clip ends.
			textTimes[textTimes.Length - 1] = voiceClip.length - 0.4f;
		}


		xhair = GameObject.Find("crosshair");
		thisAudio = GetComponent<AudioSource>();
		subGUI.fontSize = fontSize;
		subGUI.transform.position = new Vector3(0.5f, 0.075f, 0f);
		storedLogs = GameObject.Find("_Game").GetComponent<StoredLogs>();
		playerLife = GameObject.Find("_Player").GetComponent<Life>();
		// Registers this source so StoredLogs.CheckandPlay can reach it by index.
		storedLogs.tapes[thisIndex] = GetComponent<AudioSource>();
		shadows = subGUI.GetComponentsInChildren<GUIText>();
		CheckLanguage();
	}

	void Update(){
		if(weaponCam.enabled){
			// Layer 31 while the weapon camera is on, otherwise the default layer 0.
			if(subGUI.gameObject.layer != 31){
				subGUI.gameObject.layer = 31;
			}
		} else if(!weaponCam.enabled){
			if(subGUI.gameObject.layer != 0){
				subGUI.gameObject.layer = 0;
			}
		}

		// Hearing the voice clip marks the log as found.
		if(thisAudio.isPlaying && (thisAudio.clip == voiceClip)){
			storedLogs.logz[thisIndex] = true;
		}

		if(playerLife.dontHit){
			ResetSubs();
		}
		if(Time.timeScale != 1){
			subStatus.text = string.Empty;
			subStatus2.text = subStatus.text;
			subStatus3.text = subStatus.text;
			subStatus4.text = subStatus.text;
			subStatus5.text = subStatus.text;
		}
		// Subtitles are hidden while the game is paused (timeScale not 1) or when language option
		// 6 is chosen.
		if(Time.timeScale != 1 || OptionsMenu.subLanguage == 6){
			subGUI.gameObject.SetActive(false);
		} else if (OptionsMenu.subLanguage != 6){
			subGUI.gameObject.SetActive(true);
		}
		if(subGUI.fontSize != 22 && Screen.height < 720){
			subGUI.fontSize = 22;
		} else if (subGUI.fontSize != 26 && Screen.height >= 720){
			subGUI.fontSize = 26;
		}

		if(thisAudio.isPlaying){
				if(Time.timeScale == 1){
					// Counts down to one second before the clip ends. For a 30 s clip at time 10,
					// it shows |10 - 29| = 19.00, and from time 29 on it shows 0.00.
					if(thisAudio.time - (thisAudio.clip.length - 1) < 0){
						subStatus.text = logName + "\n" + Mathf.Abs(thisAudio.time - (thisAudio.clip.length - 1)).ToString("F2");
						subStatus2.text = subStatus.text;
						subStatus3.text = subStatus.text;
						subStatus4.text = subStatus.text;
						subStatus5.text = subStatus.text;
					} else {
						subStatus.text = logName + "\n0.00";
						subStatus2.text = subStatus.text;
						subStatus3.text = subStatus.text;
						subStatus4.text = subStatus.text;
						subStatus5.text = subStatus.text;
					}
				}
				CheckLanguage();
		}
	}

	/// <summary>
	/// Language codes 1 to 5 select English, Chinese, Russian, the Lat array and French. Any other
	/// code keeps the current array, falling back to English if none is set yet.
	/// </summary>
	void CheckLanguage () {
		if(OptionsMenu.subLanguage == 2) {
			subText = subTextChn;
			subGUI.font = chnFont;
			foreach(GUIText gt in shadows){
				gt.font = chnFont;
				gt.material = null;
				gt.color = Color.black;
			}
			subGUI.color = Color.white;
		} else if(OptionsMenu.subLanguage == 1) {
			subText = subTextEng;
			subGUI.font = engFont;
			foreach(GUIText gt in shadows){
				gt.font = engFont;
				gt.material = null;
				gt.color = Color.black;
			}
			subGUI.color = Color.white;
		} else if(OptionsMenu.subLanguage == 3) {
			subText = subTextRu;
			subGUI.font = ruFont;
			foreach(GUIText gt in shadows){
				gt.font = ruFont;
				gt.material = null;
				gt.color = Color.black;
			}
			subGUI.color = Color.white;
		} else if(OptionsMenu.subLanguage == 4) {
			subText = subTextLat;
			subGUI.font = engFont;
			foreach(GUIText gt in shadows){
				gt.font = engFont;
				gt.material = null;
				gt.color = Color.black;
			}
			subGUI.color = Color.white;
		} else if(OptionsMenu.subLanguage == 5) {
			subText = subTextFr;
			subGUI.font = engFont;
			foreach(GUIText gt in shadows){
				gt.font = engFont;
				gt.material = null;
				gt.color = Color.black;
			}
			subGUI.color = Color.white;
		} else if(subText == null) {
			subText = subTextEng;
		}
		// Redraws the line already on screen (index currentTime - 1) so that changing the language
		// mid-playback takes effect at once.
		if(currentTime != 0 && currentTime != 999){
			subGUI.text = subText[currentTime - 1];
			foreach(GUIText gt in shadows){
				gt.text = subText[currentTime - 1];
			}
		}
	}

	IEnumerator PlaySubtitle () {
		if(currentTime == 0){
			yield return new WaitForSeconds(textTimes[0]);
		}
		if(currentTime <= textTimes.Length){
			subGUI.text = subText[currentTime];
			foreach(GUIText gt in shadows){
				gt.text = subText[currentTime];
			}
			currentTime++;
		} else {
			ResetSubs();
			currentTime = 999;
		}

		if(currentTime != 0 && currentTime < textTimes.Length){
			yield return new WaitForSeconds(textTimes[currentTime] - textTimes[currentTime-1]);
		} else {
			yield return null;
		}
		
		if(currentTime >= textTimes.Length){
			StartCoroutine("YieldAudio");
		} else if (currentTime != 999){
			StartCoroutine("PlaySubtitle");
		}

	}

	/// <summary>
	/// Blanks the main line and waits for the audio to finish before resetting.
	/// </summary>
	IEnumerator YieldAudio () {
		subGUI.text = string.Empty;
		while(thisAudio.isPlaying){
			yield return null;
		}
		ResetSubs();
	}

	/// <summary>
	/// Stops the audio, the subtitle chain and the status text, and sets currentTime back to 0 so
	/// the next PlaySubtitle call starts from the first line.
	/// </summary>
	void ResetSubs () {
		subStatus.text = string.Empty;
		subStatus2.text = subStatus.text;
		subStatus3.text = subStatus.text;
		subStatus4.text = subStatus.text;
		subStatus5.text = subStatus.text;
		currentTime = 0;
		StopCoroutine("PlaySubtitle");
		thisAudio.Stop();
		subGUI.text = string.Empty;
		foreach(GUIText gt in shadows){
			gt.text = string.Empty;
		}
	}

	/// <summary>
	/// Like the layer switch in Update, but it also moves every shadow text onto the chosen layer.
	/// </summary>
	void ChangeLayer () {
		if(weaponCam.enabled){
			if(subGUI.gameObject.layer != 31){
				subGUI.gameObject.layer = 31;
			}
		} else if(!weaponCam.enabled){
			if(subGUI.gameObject.layer != 0){
				subGUI.gameObject.layer = 0;
			}
		}
		foreach(GUIText gt in shadows){
			gt.gameObject.layer = subGUI.gameObject.layer;
		}
	}
}
