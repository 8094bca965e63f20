using UnityEngine;

/// <summary>
/// Keeps a text the same size on every screen height and fades it in over speed seconds
/// each time it is shown. ResetText makes it fade in again the next time.
/// </summary>
public class AspectCorrectText : MonoBehaviour {

	public float speed = 1f;
	private float alpha;
	private int baseSize;
	private GUIText guiText;

	void Awake () {
		guiText = GetComponent<GUIText>();
		baseSize = guiText.fontSize > 0 ? guiText.fontSize : 16;
		SetAlpha(0f);
	}

	void Update () {
		guiText.fontSize = Mathf.RoundToInt(baseSize * Screen.height / 720f);
		if (alpha < 1f) {
			alpha = speed > 0f ? Mathf.Min(1f, alpha + Time.unscaledDeltaTime / speed) : 1f;
			SetAlpha(alpha);
		}
	}

	void ResetText () {
		alpha = 0f;
		SetAlpha(0f);
	}

	private void SetAlpha (float a) {
		Color c = guiText.color;
		c.a = a;
		guiText.color = c;
	}
}
