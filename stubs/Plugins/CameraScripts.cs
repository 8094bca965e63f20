// Stand-ins for Unity's Standard Assets scripts SmoothLookAt and DragRigidbody, written for this project from
// what the game's scripts use: SmoothLookAt turns its object toward its target; DragRigidbody only holds "on".
using UnityEngine;

public class SmoothLookAt : MonoBehaviour {
	public Transform target;
	public float damping = 6f;
	public bool smooth = true;

	void LateUpdate() {
		if (!target) return;
		Quaternion look = Quaternion.LookRotation(target.position - transform.position);
		transform.rotation = smooth ? Quaternion.Slerp(transform.rotation, look, Time.deltaTime * damping) : look;
	}
}

public class DragRigidbody : MonoBehaviour {
	public bool on = true;
}
