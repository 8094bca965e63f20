/*
 * A homing missile that chases the Player-tagged object on a flat course and removes itself after
 * five seconds. On contact it destroys the target and spawns an explosion where the target was.
 */
using UnityEngine;

public class cInputDemoRocket : MonoBehaviour {
	
	public GameObject explosionPrefab;
	
	private GameObject target;
	private float _startTime;
	private float _speed;
	
	// Use this for initialization
	void Start () {
		
		_startTime = Time.time;
		
		target = GameObject.FindWithTag("Player");
		
		gameObject.name = "Missile";

		Destroy(gameObject, 5);
	}
	
	void OnTriggerEnter (Collider col) {
		
		if (col.tag == "Player")
		{
			Destroy(gameObject);
			Destroy(target.gameObject);
			Instantiate(explosionPrefab, target.transform.position, Quaternion.identity);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		if (target)
		{
			// _speed starts at 0, so the lower bound lifts it to elapsed time plus six. For
			// example, 1.5 s after launch it moves at 7.5 units per second.
			_speed = Mathf.Clamp(_speed, Time.time - _startTime + 6, 10);
			
			transform.LookAt(target.transform);
			transform.Translate(Vector3.forward * _speed * Time.deltaTime);
			// Keeping only the yaw holds the missile level even when it looks up or down at the
			// target.
			transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
		}
		else
			Destroy (gameObject);
	}
}
