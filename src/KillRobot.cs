/*
 * Shuts a robot down: Start removes its AutoFire, stops it attacking, turns its colliders into
 * triggers and silences the door sound, and Update then winds the NavMeshAgent down. KillSound,
 * scheduled 3 seconds later, mutes the Sound child and disables this component.
 */
using UnityEngine;

public class KillRobot : MonoBehaviour {
	
	private float m_timer;
	float timerDuration = 0.01f;
	public NavMeshAgent nav;
	public AudioSource snd;

	void Start () {
		if(GetComponentInChildren<AutoFire>()){
			Destroy(GetComponentInChildren<AutoFire>());		
		}
		
		if(GetComponentInChildren<RobotAI>()){
			GetComponentInChildren<RobotAI>().attackPlayer = false;
			Invoke("KillSound", 3f);
		}

		Transform robot = GetComponentInChildren<RobotAI>().transform;
		Collider[] colliders = robot.GetComponentsInChildren<Collider>();
		foreach(Collider child in colliders){
			child.isTrigger = true;
		}

		if(GetComponent<ButtonDoor>()){
			GetComponent<ButtonDoor>().door.GetComponent<AudioSource>().Stop();
		}
	}

	void KillSound(){
		if(transform.FindChild("Sound")){
			transform.FindChild("Sound").GetComponent<AudioSource>().mute = true;
		}
		enabled = false;
	}
	
	void Update () {
		// Speed drops by 0.1 at most once per frame and the volume tracks it; once speed reaches
		// zero, the agent radius grows to 1.2.
		if (m_timer <= 0.0f) {
			if(nav){
				nav.speed -= 0.1f;
			}
			if(snd && nav){
				snd.volume = nav.speed;
			}
			if (nav && nav.speed <= 0f) {
				nav.radius = 1.2f;
			}
			m_timer = timerDuration;
		}
		m_timer -= Time.deltaTime;
		// Once the agent is disabled, a non-carving obstacle of doubled height takes its place and
		// updates stop.
		if(!nav.enabled) {
			gameObject.AddComponent<NavMeshObstacle>();
			GetComponent<NavMeshObstacle>().carving = false;
			GetComponent<NavMeshObstacle>().height *= 2;
			this.enabled = false;
			
		}
	}
}
