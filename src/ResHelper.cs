/*
 * Start caches Screen.resolutions and disables the component, so Update runs only if something
 * enables it again. When windowed and the window matches the display in width or height, it
 * switches to the last listed resolution that differs in both.
 */
using UnityEngine;

public class ResHelper : MonoBehaviour {
	private Resolution[] resolutions;
	private int myRes;
	// Use this for initialization
	void Start () {
		resolutions = Screen.resolutions;
		enabled = false;
	}

	void Update () {
		if(Screen.fullScreen) {
			return;
		}

		if(Screen.currentResolution.width == Screen.width || Screen.currentResolution.height == Screen.height) {
			for(int i = 0; i < Screen.resolutions.Length; i++) {
				if(resolutions[i].height != Screen.height && resolutions[i].width != Screen.width) {
					myRes = i;
				}
			}
			// myRes stays at its last value, which is 0 at first, when no entry differs.
			Screen.SetResolution(Screen.resolutions[myRes].width, Screen.resolutions[myRes].height, false);
		}
	}

}
