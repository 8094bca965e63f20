// The ship's arcade cabinet. ArcadeCabinet (in the core) builds the cabinet at (4, 1, 4) with its game
// far below the ship; here the coin's sound that starts a game, where the player stands to play (facing the screen,
// -z), and the forest's inspector values: the zombies all rise at the man's spot (each then steps away to 50 m, so to
// his south-west while he stands at the world's origin), and no trees stand in the way of his shots and his walk.
using UnityEngine;

public static partial class Scenes {
	static partial void ShipArcade(Ship s) {
		var arcade = s.game.GetComponent<Arcade>();
		GameObject.Find("ArcadeCabinet").Add<ButtonDoor>(b => b.otherClip = B.Clip("coin"));
		arcade.zambieRadius = 0;
		arcade.treeCount = 0;
		s.action.arcadePos = new Vector3(4, 0, 5.2f);
	}
}
