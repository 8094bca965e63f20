using UnityEngine;

/// <summary>
/// The aux power panel's reset button (a child of "AuxPower"). Opening the panel's cover and
/// pressing its AuxButtons count towards maxNum; with the cover open and every button in, aux power
/// is back and the survey pod can be deployed (surveyFinished). ResetNum pushes the buttons out
/// again and starts the count over.
/// </summary>
public class AuxPowerReset : MonoBehaviour {

	public static bool surveyFinished;

	public int maxNum = 4;

	int pressedButtons;
	bool coverOpen;

	void Awake () {
		surveyFinished = false;
	}

	public void CalcNum (bool isCover) {
		if (isCover) {
			coverOpen = !coverOpen;
		} else {
			pressedButtons++;
		}

		if (coverOpen && pressedButtons >= maxNum) {
			surveyFinished = true;
		}
	}

	public void ResetNum () {
		if (surveyFinished) {
			return;
		}

		pressedButtons = 0;
		foreach (Transform t in transform.parent) {
			if (t.name == "AuxButton") {
				t.localPosition = Vector3.zero;
				t.GetComponent<Collider>().enabled = true;
			}
		}
	}
}
