using UnityEngine;

/// <summary>
/// The cheat laptop's prompt. While isEntering, the keys typed build currentCheat, shown on
/// outputText; Backspace deletes a letter, Return enters the code and shows the answer (no code is
/// known), Escape leaves the laptop.
/// </summary>
public class CheatCodes : MonoBehaviour {

	public bool isEntering;
	public string currentCheat;
	public TextMesh outputText;

	void Update () {
		if (!isEntering) {
			return;
		}
		if (Input.GetKeyDown(KeyCode.Escape)) {
			isEntering = false;
			return;
		}
		foreach (char c in Input.inputString) {
			if (c == '\b') {
				if (currentCheat.Length > 0) {
					currentCheat = currentCheat.Substring(0, currentCheat.Length - 1);
				}
				outputText.text = currentCheat;
			} else if (c == '\n' || c == '\r') {
				outputText.text = "Unknown code";
				currentCheat = string.Empty;
			} else {
				currentCheat += c;
				outputText.text = currentCheat;
			}
		}
	}
}
