// The controls screen, loaded additively over the title or the pause menu: the key bound to each action,
// and a Back item that closes it (the menu underneath is still there).
using System.Linq;
using UnityEngine;

public static partial class Scenes {
	static partial void Controls() {
		string[] actions = { "Move Forward", "Move Back", "Move Left", "Move Right", "Jump", "Run", "Crouch", "Zoom",
			"Shoot", "Reload", "Interact", "Inventory", "Flashlight", "Pause" };
		var root = B.Obj("Controls");
		B.Text("ControlsText", string.Join("\n", actions.Select(a => a + ": " + cInput.GetText(a))), 0.6f, 0.9f, root.transform);
		B.Text("ControlsBack", "Back", 0.6f, 0.1f, root.transform).gameObject.Add<Menu>(m => { m.speed = 0.1f; m.close = root; });
	}
}
