using UnityEngine;

/// <summary>
/// A door that slides open by itself when the player (DetectCol) walks into its trigger and
/// closes again when the player leaves, unless it is locked. A keypad (PadButton) unlocks it
/// and calls OpenDoor once its code is entered.
/// </summary>
public class AutoDoor : MonoBehaviour {

	public bool isLocked;
	public Transform door;
	public Vector3 openPos;
	public float speed = 0.3f;
	private Vector3 closedPos;
	private Vector3 velocity = Vector3.zero;
	private bool isOpen;

	void Awake () {
		closedPos = door.localPosition;
	}

	void Update () {
		Vector3 target = isOpen ? openPos : closedPos;
		if (door.localPosition != target) {
			door.localPosition = Vector3.SmoothDamp(door.localPosition, target, ref velocity, speed);
		}
	}

	void OnTriggerEnter (Collider other) {
		if (other.transform.name == "DetectCol" && !isLocked) {
			OpenDoor();
		}
	}

	void OnTriggerExit (Collider other) {
		if (other.transform.name == "DetectCol") {
			isOpen = false;
		}
	}

	public void OpenDoor () {
		isOpen = true;
	}
}
