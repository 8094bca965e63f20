using UnityEngine;

/// <summary>
/// Holds the toast in its slot: its local x and z stay where they started and its height never
/// goes above maxY. The toaster lowers maxY while cooking (the toast sinks in) and raises it when
/// the toast pops up, so the pop stops at maxY.
/// </summary>
public class LockPosition : MonoBehaviour {

	public float maxY;
	private Vector3 startPos;

	void Awake () {
		startPos = transform.localPosition;
	}

	void LateUpdate () {
		Vector3 pos = transform.localPosition;
		pos.x = startPos.x;
		pos.z = startPos.z;
		if (pos.y > maxY) {
			pos.y = maxY;
		}
		transform.localPosition = pos;
	}
}
