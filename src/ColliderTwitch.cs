/*
 * Pushes the rigidbody of any object that collides with this one upward with a force of 20, and
 * records in go whether a camera sees this object.
 */
using UnityEngine;

public class ColliderTwitch : MonoBehaviour {

	bool go;
	MeshCollider col;

	// Use this for initialization
	void Start () {
		col = GetComponent<MeshCollider>();
	}
	
	void OnBecameVisible () {
		go = true;
	}

	void OnBecameInvisible () {
		go = false;
	}
	
	void OnCollisionEnter(Collision other) {
		other.gameObject.GetComponent<Rigidbody>().AddForce(Vector3.up * 20);
	}
}
