// The pause screen: InterAction may pause; Options shows its texts while paused, and the items on them
// (a Menu each) resume the game, save and quit to the title, or open the options menu.
using UnityEngine;

public static partial class Scenes {
	static partial void ShipPause(Ship s) {
		s.action.canPause = true;
		var o = s.options;
		Menu Item(GUIText text) => text.gameObject.Add<Menu>(m => { m.speed = 0.01f; m.target = s.game; });
		Item(o.resume).message = "DoResume";
		Item(o.save).message = "SaveQuit";
		Item(o.optionstext).openMenu = OptionsMenuPrefab();
	}
}
