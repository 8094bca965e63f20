/*
 * Moves an object between its starting pose and a fixed alternate pose, but only when its renderer
 * leaves every camera's view while within 25 units of the main camera. Each such event passes a
 * threshold roll before anything moves. Awake records the default pose of target (this transform
 * if none is set). Every move to the alternate pose halves the chance of later moves.
 */
using UnityEngine;

public class RandomPosition : MonoBehaviour {
	public Vector3 newPosition;
	public Vector3 newEulerAngles;
	private Vector3 defPosition;
	private Vector3 defEulerAngles;
	public string componentToAdd;
	private bool changed = false;
	public Transform target;
	public bool isRigid = false;
	private Rigidbody rigid;
	public GameObject eyeWhite;

	private Transform player;
	
	/// <summary>
	/// The chance per unseen event: 0.25, then 0.125, 0.0625, and then it stays at the 0.05 floor.
	/// </summary>
	public float threshold = 0.25f;

	// Use this for initialization
	void Awake () {
		if(target == null) {
			target = transform;
		}

		defPosition = target.position;
		defEulerAngles = target.eulerAngles;
		
		if(isRigid) {
			rigid = GetComponent<Rigidbody>();
		}

		// This is the camera itself, not its parent.
		player = Camera.main.transform;
	}

	void DoRandomPosition() {
		// The same roll gates the move back, so a return also gets rarer after each move away.
		if(Random.value < threshold) {
			if(!changed) {
				//half probability
				threshold = threshold * 0.5f;
				threshold = Mathf.Clamp(threshold, 0.05f, 1f);
				
				target.position = newPosition;
				target.eulerAngles = newEulerAngles;
				
				if(isRigid) {
					// Zeroing velocity stops momentum carrying over from the teleport; with
					// gravity off and Y frozen, the object stays put at the new pose.
					rigid.velocity = Vector3.zero;
					rigid.useGravity = false;
					rigid.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
				}
				
				// An empty componentToAdd skips this step in both directions.
				if(componentToAdd.Length > 0) {
					target.gameObject.AddComponent(System.Type.GetType(componentToAdd));
				}
				
				changed = true;
			}
			else {
				target.position = defPosition;
				target.eulerAngles = defEulerAngles;
				
				if(isRigid) {
					rigid.velocity = Vector3.zero;
					rigid.useGravity = true;
					rigid.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
				}
				
				if(componentToAdd.Length > 0) {
					Destroy(target.gameObject.GetComponent(componentToAdd));
				}
				
				changed = false;
			}
		}
	}

	void OnBecameInvisible () {
		if (player) {
			// 625 is 25 squared; anything farther than 25 units is left alone.
			if ((player.position - target.position).sqrMagnitude < (25*25)) {
				DoRandomPosition();
			}
		}
	}
}
