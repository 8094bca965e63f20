/*
 * Runs the ending scene: input is locked out for 25 s before it returns to the intro, and it can
 * switch the camera to a solid-colour background at a set point in the music.
 */
using UnityEngine;

public class TheEnd : MonoBehaviour {

	float delayTime;
	float maxDelayTime = 25;

	public bool star;
	public float staraudiotime = 63;
	public GameObject white;
	public AudioSource theAudio;

	void Start () {
		// Clears any pause-time scale that may have been left over from gameplay.
		Time.timeScale = 1f;
	}

	void Update () {
		delayTime += Time.deltaTime;
		if(delayTime > maxDelayTime){
			if(Input.GetKeyDown(KeyCode.Escape) || cInput.GetKeyDown("Pause") || Input.GetKeyDown(KeyCode.Return)){
				// Resetting SeenIntro means the intro scene plays in full again.
				PlayerPrefs.SetInt("SeenIntro", 0);
				Application.LoadLevel("Intro");
			}
		}

		// Setting white to null makes this camera switch run once; afterwards only layer 2 is
		// drawn.
		if(star && theAudio.time >= staraudiotime && white){
			Camera.main.clearFlags = CameraClearFlags.SolidColor;
			Camera.main.cullingMask = 1 << 2;
			white = null;
		}
	}
}
