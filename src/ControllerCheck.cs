using UnityEngine;

/// <summary>
/// Tells the menus and hints whether a game controller is plugged in.
/// </summary>
public class ControllerCheck : MonoBehaviour {

	public static bool isController;

	void Update () {
		isController = false;
		foreach (string joy in Input.GetJoystickNames()) {
			if (joy != "")
				isController = true;
		}
	}
}
