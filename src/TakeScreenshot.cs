/*
 * Takes numbered screenshots once Shift+ScrollLock has toggled capture mode on.
 */
using UnityEngine;

public class TakeScreenshot : MonoBehaviour {

	int shotCount; 
	bool canShot;

	void Update(){
		if(Input.GetKey(KeyCode.LeftShift) && Input.GetKeyDown(KeyCode.ScrollLock)){
			canShot = !canShot;
		}
		if(Input.GetKeyDown(KeyCode.R) && canShot){
			shotCount++;
			// R saves at twice the screen resolution and G at normal size. The counter starts at
			// zero each session, so numbering restarts from 1.
			Application.CaptureScreenshot("XanadaScreenshot" + shotCount + ".png", 2);
		}
		if (Input.GetKeyDown(KeyCode.G) && canShot){
			shotCount++;
			Application.CaptureScreenshot("XanadaScreenshot" + shotCount + ".png", 1);
		}
	}

}
