using UnityEngine;

/// <summary>
/// A hinged part (toilet seat or lid, shower handle) that turns smoothly to its open rotation
/// (toRot, local angles) while canRotate is on and back to its starting rotation while it is off.
/// isTop marks a toilet's lid and other its seat (or the seat's lid): InterAction's Seat handler
/// raises or lowers the other part with it.
/// </summary>
public class RotateAnimate : MonoBehaviour {

	public bool canRotate;
	public bool isTop;
	public RotateAnimate other;
	public Vector3 toRot;
	public float speed = 5f;
	private Quaternion fromRot;

	void Awake () {
		fromRot = transform.localRotation;
	}

	void Update () {
		Quaternion target = canRotate ? Quaternion.Euler(toRot) : fromRot;
		if (transform.localRotation != target) {
			transform.localRotation = Quaternion.Lerp(transform.localRotation, target, speed * Time.deltaTime);
		}
	}
}
