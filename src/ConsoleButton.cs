using UnityEngine;
using System.Collections;

/// <summary>
/// A button on a terminal screen; ComputerConsole sends it what the player clicks. It saves the
/// game, shows the terminal cameras (otherTexts are the camera choices, otherButtons the buttons
/// they take the place of; opening and closing a view raises CamMessager's events), shows the
/// Contact and List texts (eText, newText) and types the nav coordinates into ShipStatus.
/// The e-mail fields (tex, unread, thisEmail, hasClicked) and newText/buttonType of the Disable
/// buttons are read by ComputerConsole and SaveHelper.
/// </summary>
public class ConsoleButton : MonoBehaviour {

	public int cameraIndex;
	public bool canClick = true;
	public bool hasClicked;

	public Texture2D tex;
	public UnreadCount unread;
	public int thisEmail;

	public GameObject[] otherButtons;
	public GameObject[] otherTexts;
	public Renderer eText;
	public string newText;
	public int buttonType;

	string contactText;

	void SaveGameThing () {
		SaveGame.saveG.SaveTheGame(false);
	}

	//Cameras-------------------------------

	void ChooseCam (int index) {
		CloseCameras();
		GameObject[] cameras = GameObject.FindGameObjectsWithTag("TerminalCameras");
		cameras[index].GetComponent<Camera>().enabled = true;
		Show(otherTexts, false);
		Show(otherButtons, true);
		CamMessager.main.CamEnable();
	}

	void ShowCameraChoices () {
		CloseCameras();
		Show(otherTexts, true);
		Show(otherButtons, false);
	}

	void HideCameraChoices () {
		CloseCameras();
		Show(otherTexts, false);
	}

	void EnableButtons () {
		Show(otherButtons, true);
	}

	void CloseCameras () {
		foreach (GameObject cam in GameObject.FindGameObjectsWithTag("TerminalCameras")) {
			cam.GetComponent<Camera>().enabled = false;
		}
		CamMessager.main.CloseNear();
	}

	//Contact and list-------------------------------

	void ContactThingStart () {
		StopCoroutine("ContactThing");
		StartCoroutine("ContactThing");
	}

	IEnumerator ContactThing () {
		TextMesh text = eText.GetComponent<TextMesh>();
		if (contactText == null) {
			contactText = text.text;
		}
		Show(otherTexts, false);
		text.text = contactText;
		eText.enabled = true;
		for (int i = 0; i < 3; i++) {
			yield return new WaitForSeconds(1f);
			text.text += ".";
		}
		yield return new WaitForSeconds(1f);
		text.text = newText;
	}

	void ListThing () {
		Show(otherTexts, false);
		eText.enabled = true;
	}

	//Cockpit console-------------------------------

	void AddMe () {
		ShipStatus ship = Ship();
		if (ship.destCoords.Length < 19) {
			ship.destCoords += GetComponent<TextMesh>().text;
			ship.CheckAddString();
		}
	}

	void ClearNav () {
		ShipStatus ship = Ship();
		ship.destCoords = string.Empty;
		ship.CheckAddString();
	}

	void DefaultNav () {
		ShipStatus ship = Ship();
		ship.destCoords = ship.planets[2];
		ship.CheckAddString();
	}

	ShipStatus Ship () {
		return GameObject.Find("_Game").GetComponentInChildren<ShipStatus>();
	}

	// Shows or hides terminal objects: their renderer, and their collider when they are buttons.
	void Show (GameObject[] things, bool on) {
		for (int i = 0; i < things.Length; i++) {
			things[i].GetComponent<Renderer>().enabled = on;
			if (things[i].GetComponent<Collider>()) {
				things[i].GetComponent<Collider>().enabled = on;
			}
		}
	}
}
