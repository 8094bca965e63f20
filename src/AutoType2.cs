using UnityEngine;
using System.Collections;

/// <summary>
/// Types word into this object's TextMesh one letter at a time. InterAction adds it to the
/// engine screens when the engine is repaired.
/// </summary>
public class AutoType2 : MonoBehaviour {

	public string word;
	private float delay = 0.05f;

	IEnumerator Start () {
		TextMesh text = GetComponent<TextMesh>();
		text.text = string.Empty;
		for (int i = 0; i < word.Length; i++) {
			text.text += word[i];
			yield return new WaitForSeconds(delay);
		}
	}
}
