using UnityEngine;

/// <summary>
/// Lets a controller walk the title menu: the stick moves the cursor from item to item.
/// ResetPos puts it back on the first item.
/// </summary>
public class ControllerMenu : MonoBehaviour {

	public GameObject[] items;
	private int pos;
	private bool busy;

	void ResetPos () {
		pos = 0;
		MoveCursor();
	}

	void Update () {
		if (!ControllerCheck.isController || items.Length == 0)
			return;
		float joy = Input.GetAxisRaw("MenuJoyY");
		if (joy == 0) {
			busy = false;
		} else if (!busy) {
			busy = true;
			pos = (pos + (joy < 0 ? 1 : items.Length - 1)) % items.Length;
			MoveCursor();
		}
	}

	private void MoveCursor () {
		if (!ControllerCheck.isController || items.Length == 0 || !items[pos])
			return;
		Rect r = items[pos].GetComponent<GUIText>().GetScreenRect();
		ProMouse.Instance.SetCursorPosition((int)r.center.x, (int)r.center.y);
	}
}
