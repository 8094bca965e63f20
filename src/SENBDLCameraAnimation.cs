/*
 * Orbits the camera around the world origin along a random normalized axis chosen in Start,
 * turning at 25 degrees per second times that axis. Its distance breathes in and out while it
 * keeps looking at the origin.
 */
using UnityEngine;

public class SENBDLCameraAnimation : MonoBehaviour {
	Vector3 randomRotation;
	Vector3 randomModRotation;
	
	// Use this for initialization
	void Start () {
		randomRotation = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f));
		randomRotation = Vector3.Normalize(randomRotation);
		randomModRotation = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f));
		randomModRotation = Vector3.Normalize(randomModRotation);
	}
	
	// Update is called once per frame
	void Update () {
		// The cosine term goes from 0 to 1, so its cube times 35 gives a distance from 15 to 50
		// with a 30 s period; at time 0 it is 15 + 35 = 50.
		float distance = 15f + Mathf.Pow(Mathf.Cos(Time.time * Mathf.PI / 15f) * 0.5f + 0.5f, 3f) * 35f;
		
		Vector3 cameraPosition = Quaternion.Euler (randomRotation * Time.time * 25f) * (Vector3.up * distance);
		transform.position = cameraPosition;
		transform.LookAt(Vector3.zero);
	}
}
