using UnityEngine;

/// <summary>
/// Makes the med bed usable (tag Interact) only once the coolant canister is in and the ship
/// has been sent on its way (Go pressed at the terminal); until then it is Untagged. The
/// MedBed handler disables it when the player lies down.
/// </summary>
public class CheckCanGo : MonoBehaviour {

	void Update () {
		if (SaveGame.saveG.pressedGo == 1 && SaveGame.saveG.canisterFinished == 1) {
			transform.tag = "Interact";
		} else {
			transform.tag = "Untagged";
		}
	}
}
