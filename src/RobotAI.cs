using UnityEngine;

/// <summary>
/// A walking robot (on the robot's root, beside its NavMeshAgent and Life). It wanders about at
/// walking speed (RandomNav) and, once it sees the player or is told to Attack (shot, a camera's
/// alarm, a fart), it runs after the player and strikes when close, until it has lost sight of
/// the player for forgetTime. A robot with wait set stands still until a TriggerEnemy releases it.
/// GoLastKnown sends it to where the player is heard. When shot, Life widens its sight (maxDist)
/// for healthTimer seconds. A robot the saved game marks dead (save.enemy[myIndex]) is removed at
/// start; one spawned by a camera (MakeTemp) is not saved.
/// </summary>
public class RobotAI : MonoBehaviour {

	public bool attackPlayer = true;
	public bool wait;
	public float maxDist = 20f;
	public float healthTimer;
	public SaveGame save;
	public int myIndex;
	public AudioSource thisSound;

	public float walkSpeed = 2f;
	public float runSpeed = 5f;
	public float wanderDist = 15f;
	public float forgetTime = 5f;
	public float hitRange = 2f;
	public float hitRate = 1f;

	NavMeshAgent nav;
	Transform player;
	Transform target;
	Life playerLife;
	RaycastHit hit;
	float oMaxDist;
	float forget;
	float hitTimer;
	bool attacking;
	bool isTemp;

	void Awake () {
		nav = GetComponent<NavMeshAgent>();
		player = Camera.main.transform.parent;
		target = player.FindChild("Target");
		playerLife = player.GetComponent<Life>();
		oMaxDist = maxDist;
	}

	void Start () {
		save = SaveGame.saveG;
		if (isTemp) {
			Attack();
			GoLastKnown();
		}
		else if (save.hasSaved == 1 && myIndex < save.enemy.Length && save.enemy[myIndex]) {
			Destroy(gameObject);
		}
	}

	void Update () {
		if (wait) return;

		if (healthTimer > 0) {
			healthTimer -= Time.deltaTime;
			if (healthTimer <= 0) maxDist = oMaxDist;
		}

		float dist = Vector3.Distance(transform.position, player.position);
		bool sees = attackPlayer && !playerLife.dontHit && dist <= maxDist && CanSee();
		if (sees && OptionsMenu.difficulty != 0) Attack();

		if (attacking) {
			nav.speed = runSpeed;
			if (sees) {
				nav.SetDestination(player.position);
				hitTimer -= Time.deltaTime;
				if (dist <= hitRange && hitTimer <= 0) {
					hitTimer = hitRate;
					playerLife.Hit(HitAngle(transform.position), true);
				}
			}
			else {
				forget += Time.deltaTime;
				if (forget > forgetTime || !attackPlayer) attacking = false;
			}
		}
		else {
			nav.speed = walkSpeed;
			if (nav.remainingDistance <= 1f) RandomNav();
		}
	}

	bool CanSee () {
		Vector3 eye = transform.position + Vector3.up;
		Vector3 toPlayer = target.position - eye;
		if (Physics.Raycast(eye, toPlayer, out hit, maxDist, LayerMaskHelper.EverythingBut(2, 9))) {
			return hit.transform.name == "_Player" || hit.transform.name == "DetectCol";
		}
		return false;
	}

	// the angle of the player's hit marker for a hit from `from`: 180 in front of the view, 0 behind,
	// 90 / -90 at the sides (flybots and turrets hit the same way)
	public static float HitAngle (Vector3 from) {
		Transform cam = Camera.main.transform;
		Vector3 dir = cam.InverseTransformDirection(from - cam.position);
		return 180f - Mathf.Atan2(dir.x, dir.z) * Mathf.Rad2Deg;
	}

	public void Attack () {
		if (!enabled || !attackPlayer) return;
		attacking = true;
		forget = 0;
		nav.speed = runSpeed;
	}

	public void RandomNav () {
		if (!enabled) return;
		Vector3 toPos = transform.position + Random.insideUnitSphere * wanderDist;
		toPos.y = transform.position.y;
		nav.SetDestination(toPos);
	}

	// heard the player (a loud fart): go to where the player is now
	void GoLastKnown () {
		if (!enabled || !attackPlayer) return;
		nav.SetDestination(player.position);
	}

	// a robot a camera spawns when it sees the player: it goes for the player at once and its
	// death is not saved
	void MakeTemp () {
		isTemp = true;
		wait = false;
		GetComponent<Life>().doSaveDeath = false;
	}
}
