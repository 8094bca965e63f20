/*
 * Runs a survey drone with a NavMeshAgent. It leaves its dock, wanders to random points for a
 * limited time, then returns and docks. The static isHome and isPatrolling flags publish its state
 * to other scripts, while the instance flags onPatrol and onHome choose which routine Update runs
 * each frame. A door (GrateMove) opens when the drone leaves and closes when it docks.
 */
using UnityEngine;

public class SurveyPod : MonoBehaviour {

	public static bool isHome = true;
	public static bool isPatrolling;

	public bool onHome = true;
	public bool onPatrol;

	Vector3 fromPos;
	Vector3 fromRot;
	NavMeshAgent nav;
	public Vector3 toPos;
	public GrateMove door;

	float m_timer;
	public float timerDuration = 1.0f;
	int travelTime;
	public int maxTravel = 120;
	public TextMesh status;
	public GameObject printOut;
	public GameObject printOut2;
	public Transform body;
	RaycastHit hit;
	LineRenderer line;
	Life playerLife;

	public GameObject myLaser;

	void Start () {
		name = "Enemy";
		// Statics are reset here because their values survive scene reloads.
		isHome = true;
		isPatrolling = false;
		onHome = false;
		onPatrol = false;
		fromPos = transform.position;
		fromRot = transform.eulerAngles;
		nav = GetComponent<NavMeshAgent>();
		line = GetComponentsInChildren<LineRenderer>(true)[0];
		playerLife = Camera.main.transform.parent.GetComponent<Life>();
	}

	void Update () {
		if(!isHome){
			Ray down = new Ray(transform.position, Vector3.down);
			// Tilts the body to match the ground normal, but only over objects whose root is named
			// "_Subway" and only on layer 0.
			if (Physics.Raycast (down, out hit, 1000, 1 << 0) && hit.transform.root.name.CompareTo("_Subway") == 0) {
				body.rotation = (Quaternion.FromToRotation(Vector3.up, hit.normal));
				body.rotation = body.rotation * transform.rotation;
			}
		}

		if(onPatrol){
			DoPatrol();
		} else if (onHome){
			DoHome();
		}
		// If the player's isBlack flag is set during a patrol, the drone is sent home.
		if(playerLife.isBlack && onPatrol){
			onHome = true;
			DoHome();
		}
	}

	void DoHome () {
		line.gameObject.SetActive(false);
		onPatrol = false;
		isPatrolling = false;
		nav.destination = fromPos;
		nav.stoppingDistance = 0;
		status.text = "Returning";
		status.characterSize = 0.003f;
		travelTime = 0;
		myLaser.SetActive(false);
		// door.move is used as an "already open" flag so the door sound plays only once per trip.
		if(!door.move){
			door.move = true;
			door.GetComponentInChildren<AudioSource>().Play();
			GetComponent<AudioSource>().Play();
		}
		// Within 0.1 units of the dock, the drone snaps back to its original position and
		// rotation, closes the door and awards the achievement.
		if((transform.position - fromPos).magnitude < 0.1f){
			onHome = false;
			transform.position = fromPos;
			transform.eulerAngles = fromRot;
			isHome = true;
			myLaser.SetActive(false);
			door.move = false;
			door.GetComponentInChildren<AudioSource>().Play();
			GetComponent<AudioSource>().Stop();
			status.text = "Docked";
			printOut.SetActive(true);
			SteamManager.SetCheevo("cheev_survey");
			status.characterSize = 0.003f;
			GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		}
	}

	void DoPatrol () {
		// travelTime counts ticks of timerDuration. With the defaults, 1 s × 120, a patrol lasts
		// about two minutes.
		if(travelTime >= maxTravel){
			onHome = true;
			travelTime = 0;
			onPatrol = false;
		} else {
			GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
			line.gameObject.SetActive(true);
			status.text = "Survey in progress";
			printOut.SetActive(false);
			status.characterSize = 0.00225f;
			// When the agent has almost stopped, a new random x and z in the range -300 to 300 is
			// picked; toPos.y keeps its inspector value.
			if(nav.velocity.magnitude <= 0.01f){
				toPos.x = Random.Range(-300, 300);
				toPos.z = Random.Range(-300, 300);
			}
			isHome = false;
			isPatrolling = true;
			onHome = false;
			nav.stoppingDistance = 1;
			myLaser.SetActive(true);
			if(!door.move){
				door.move = true;
				door.GetComponentInChildren<AudioSource>().Play();
				GetComponent<AudioSource>().Play();
			}
			nav.destination = toPos;
			if((m_timer <= 0.0f))
			{
				travelTime++;
				m_timer = timerDuration;
			}
			m_timer -= Time.deltaTime;
		}
	}
}
