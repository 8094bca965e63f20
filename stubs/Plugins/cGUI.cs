// Stand-in for the cInput asset's key-binding menu (cGUI), written for this project: ToggleGUI shows or hides it.
using UnityEngine;

public static class cGUI {
	static bool showing;
	public static void ToggleGUI() {
		showing = !showing;
		Debug.Log(showing ? "cGUI menu shown" : "cGUI menu hidden");
	}
}
