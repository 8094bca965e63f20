/*
 * Ends the radio sequence. DoThing spawns white, calls RemoveBlack on playerLife, silences and
 * disables this audio, drops the tag and mask, moves the camera's parent to a fixed point with a
 * set view angle, and disables this component. DoThing2 and DoThing3 wait 150 s or 5 s, then fade
 * the volume before calling DoThing.
 */
using UnityEngine;
using System.Collections;

public class RadioThing : MonoBehaviour {
	public Life playerLife;
	public GameObject white;
	private bool go = false;
	public GameObject mask;

	public void DoThing() {
		Instantiate(white);
		playerLife.RemoveBlack();
		GetComponent<AudioSource>().volume = 0.0f;
		GetComponent<AudioSource>().mute = true;
		GetComponent<AudioSource>().enabled = false;
		GetComponent<Transform>().tag = "Untagged";
		if(mask) {
			Destroy(mask);
		}
		Camera.main.transform.parent.position = new Vector3(-144.5755f, 19.7625f, 64.24923f);
		Camera.main.GetComponent<vp_FPSCamera>().SetAngle(76f, 0f);
		enabled = false;
	}

	System.Collections.IEnumerator DoThing2() {
		yield return new WaitForSeconds(150.0f);
		// Fading at 0.0251 per second takes about 40 s to go from volume 1 to 0.
		while(GetComponent<AudioSource>().volume > 0.0f) {
			GetComponent<AudioSource>().volume -= 0.0251f * Time.deltaTime;
			yield return null;
		}
		DoThing();
	}

	System.Collections.IEnumerator DoThing3() {
		yield return new WaitForSeconds(5.0f);
		while(GetComponent<AudioSource>().volume > 0.0f) {
			GetComponent<AudioSource>().volume -= 0.0251f * Time.deltaTime;
			yield return null;
		}
		DoThing();
	}
}
