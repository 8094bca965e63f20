using UnityEngine;

/// <summary>
/// A menu item (a GUIText). It fades in over speed seconds once waitTime has passed, lights up
/// under the mouse, and a click does its action: load a scene, tell a target a message, open a
/// menu made from a prefab (once; it keeps the prefab's name), close a menu (destroy it), or quit.
/// Its text is hidden until it starts to fade in.
/// </summary>
public class Menu : MonoBehaviour {

	public float speed = 1f;
	public float waitTime = 0f;
	public string level;
	public GameObject target;
	public string message;
	public GameObject openMenu;
	public GameObject close;
	public bool quit;
	public Color hoverColor = Color.white;
	private Color defColor;
	private float timer;
	private float alpha;
	private GUIText guiText;
	private GameObject opened;

	void Awake () {
		guiText = GetComponent<GUIText>();
		defColor = guiText.color;
		SetColor(defColor, 0f);
		guiText.enabled = false;
	}

	void Update () {
		timer += Time.unscaledDeltaTime;
		if (timer >= waitTime && alpha < 1f) {
			if (alpha == 0f)
				guiText.enabled = true;
			alpha = speed > 0f ? Mathf.Min(1f, alpha + Time.unscaledDeltaTime / speed) : 1f;
			SetColor(guiText.color, alpha);
		}
	}

	void OnMouseEnter () {
		if (alpha > 0f && GetComponent<AudioSource>())
			GetComponent<AudioSource>().Play();
	}

	void OnMouseOver () {
		if (alpha > 0f)
			SetColor(hoverColor, alpha);
	}

	void OnMouseExit () {
		SetColor(defColor, alpha);
	}

	void OnMouseDown () {
		if (alpha <= 0f)
			return;
		if (level != "")
			Application.LoadLevel(level);
		if (target && message != "")
			target.SendMessage(message);
		if (openMenu && !opened) {
			opened = (GameObject)Instantiate(openMenu);
			opened.name = openMenu.name;
		}
		if (close)
			Destroy(close);
		if (quit)
			Application.Quit();
	}

	private void SetColor (Color c, float a) {
		c.a = a;
		guiText.color = c;
	}
}
