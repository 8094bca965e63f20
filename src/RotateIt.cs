using UnityEngine;

/// <summary>
/// Spins its object round its own axes at speed degrees a second while enabled (the flappy
/// bot's rotor, switched on when the game starts).
/// </summary>
public class RotateIt : MonoBehaviour {

	public Vector3 speed = new Vector3(0f, 360f, 0f);

	void Update () {
		transform.Rotate(speed * Time.deltaTime);
	}
}
