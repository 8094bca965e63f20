/*
 * Makes a NavMeshAgent robot, renamed "Enemy" in Awake, wander to random nearby points once Go
 * runs two seconds after Awake, and GoPatrol switches that state on or off. While idle it slows
 * down, fades its body's audio and shows msg[0]; while patrolling it moves at speed 2 with audio
 * at 0.5 and shows msg[1]. Every timerDuration seconds a downward ray tilts the body to match the
 * ground below.
 */
using UnityEngine;

public class CleanRobot : MonoBehaviour {

	public float timerDuration = 0.1f;
	NavMeshAgent nav;
	Vector3 toPos;
	RaycastHit hit;
	Transform body;
	bool go;
	public string[] msg;
	TextMesh txt;

	// private members
	float m_timer;
	Vector3 rayOrigin;
	
	void Awake(){
		transform.name = "Enemy";
		nav = GetComponent<NavMeshAgent>();
		body = GetComponentInChildren<MeshRenderer>().transform;
		txt = GetComponentInChildren<TextMesh>();
		Invoke("Go",2);
	}

	void Go(){
		go = true;
	}

	void Update () {
		
		rayOrigin = transform.position;
		rayOrigin += Vector3.up; //raise the ray's origin
		if (m_timer <= 0.0f)
		{
			var ray = new Ray (rayOrigin, Vector3.down);
			// The ray starts one unit above the pivot and reaches 5 units; only a hit whose root
			// object is named _Subway tilts the body.
			if (Physics.Raycast(ray, out hit, 5, LayerMaskHelper.OnlyIncluding(0, 4)))
			{
				if(hit.transform.root.name.CompareTo ("_Subway") == 0){
					body.rotation = Quaternion.FromToRotation(Vector3.up, hit.normal);
					body.rotation = body.rotation*transform.rotation;
				}
			}
			m_timer = timerDuration;
		}
		m_timer -= Time.deltaTime;

		if(!go){
			if(nav.speed > 0){
				nav.speed -= Time.deltaTime * 1;
			}

			if(body.GetComponent<AudioSource>().volume <= 0){
				body.GetComponent<AudioSource>().mute = true;
			}else{
				body.GetComponent<AudioSource>().volume -= Time.deltaTime * 0.1f;
			}

			txt.text =  msg[0];
		}else{
			DoPatrol();
			txt.text =  msg[1];
			body.GetComponent<AudioSource>().volume = 0.5f;
			body.GetComponent<AudioSource>().mute = false;
		}
	}

	void DoPatrol(){
		if(nav.velocity.magnitude <= 0.5f){
			toPos = transform.position + (Random.insideUnitSphere * 25);
			toPos.y = transform.position.y;
		}

		if(nav.speed != 2){
			nav.speed = 2;
		}

		nav.SetDestination(toPos);
	}

	public void GoPatrol () {
		go = !go;

		if(go){
			nav.velocity = transform.forward;
		}
	}
}
