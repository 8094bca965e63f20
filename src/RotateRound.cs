using UnityEngine;

/// <summary>
/// Swings a floating debris piece round its parent's position about axis, speed degrees a
/// second. InterAction's Piece handler and SaveHelper's Debris switch it off when the pieces fall.
/// </summary>
public class RotateRound : MonoBehaviour {

	public Vector3 axis = Vector3.up;
	public float speed = 10f;

	void Update () {
		transform.RotateAround(transform.parent.position, axis, speed * Time.deltaTime);
	}
}
