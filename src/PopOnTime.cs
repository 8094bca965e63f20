/*
 * Times an ending sequence by this object's AudioSource playback position. Once playback passes
 * wantedTime, it spawns thing once and can optionally black out the main camera and load another
 * level. When the clip stops, it additively loads CreditsEnd, replays the audio looped and
 * disables itself.
 */
using UnityEngine;

public class PopOnTime : MonoBehaviour {
	public float wantedTime;
	public GameObject thing;
	public bool changeLevel = false;
	public string level;
	public bool goDark = false;
	public bool changeSkyColor = false;
	
	private float endTime;

	void Awake() {
		// One second past the clip length.
		endTime = GetComponent<AudioSource>().clip.length + 1.0f;
		GetComponent<AudioSource>().loop = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The AudioSource must already be playing by the first Update, or this branch fires at
		// once.
		if(GetComponent<AudioSource>().time >= endTime || !GetComponent<AudioSource>().isPlaying) {
			Application.LoadLevelAdditive("CreditsEnd");
			GetComponent<AudioSource>().loop = true;
			GetComponent<AudioSource>().Play();
			enabled = false;
		}
	
		if(GetComponent<AudioSource>().time >= wantedTime) {
			if(thing) {
				Instantiate(thing);
				// Cleared so the instance is created only once, even though this check repeats
				// every frame.
				thing = null;
			}
			if(goDark) {
				Camera.main.clearFlags = CameraClearFlags.SolidColor;
				Camera.main.cullingMask = LayerMaskHelper.OnlyIncluding(2);
				if(changeSkyColor) {
					Camera.main.backgroundColor = Color.black;
				}
			}
			if(changeLevel) {
				Application.LoadLevel(level);
				PlayerPrefs.SetInt("SeenIntro",0);
			}
		}
	}
}
