using UnityEngine;

/// <summary>
/// Moves its object at speed units a second to the local position toPos while move is on and
/// back to where it started while it is off; likewise turns it smoothly to the local angles toRot
/// while rotate is on and back while it is off (lockers, laptop lid, levers, sliders, fuel cells,
/// the shuttle). SnapPos puts it at once where it is heading.
/// </summary>
public class MoveRotateScale : MonoBehaviour {

	public bool move;
	public bool rotate;
	public float speed = 1f;
	public Vector3 toPos;
	public Vector3 toRot;
	private Vector3 fromPos;
	private Quaternion fromRot;
	private Transform thisTransform;

	void Awake () {
		thisTransform = transform;
		fromPos = thisTransform.localPosition;
		fromRot = thisTransform.localRotation;
	}

	void Update () {
		Vector3 pos = move ? toPos : fromPos;
		if (thisTransform.localPosition != pos) {
			thisTransform.localPosition = Vector3.MoveTowards(thisTransform.localPosition, pos, speed * Time.deltaTime);
		}
		Quaternion rot = rotate ? Quaternion.Euler(toRot) : fromRot;
		if (thisTransform.localRotation != rot) {
			thisTransform.localRotation = Quaternion.Lerp(thisTransform.localRotation, rot, speed * Time.deltaTime);
		}
	}

	void SnapPos () {
		thisTransform.localPosition = move ? toPos : fromPos;
		thisTransform.localRotation = rotate ? Quaternion.Euler(toRot) : fromRot;
	}
}
