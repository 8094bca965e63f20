using UnityEngine;

/// <summary>
/// A flying robot (beside its Life). It drifts about its home point in the air and, once it sees
/// the player or is told to Attack (shot, a camera's alarm, a fart), it flies at the player's
/// Target and strikes when close, until it has lost sight of the player for forgetTime; then it
/// flies home. A flybot the saved game marks dead (save.enemy[myIndex]) is removed at start.
/// </summary>
public class Flybot : MonoBehaviour {

	public int myIndex;
	public SaveGame save;

	public float speed = 1.5f;
	public float attackSpeed = 5f;
	public float wanderDist = 4f;
	public float maxDist = 20f;
	public float forgetTime = 5f;
	public float hitRange = 1.5f;
	public float hitRate = 1f;

	Transform player;
	Transform target;
	Life playerLife;
	RaycastHit hit;
	Vector3 homePos;
	Vector3 toPos;
	float forget;
	float hitTimer;
	bool attacking;

	void Awake () {
		player = Camera.main.transform.parent;
		target = player.FindChild("Target");
		playerLife = player.GetComponent<Life>();
		homePos = transform.position;
		toPos = homePos;
	}

	void Start () {
		save = SaveGame.saveG;
		if (save.hasSaved == 1 && myIndex < save.enemy.Length && save.enemy[myIndex]) {
			Destroy(gameObject);
		}
	}

	void Update () {
		float dist = Vector3.Distance(transform.position, target.position);
		bool sees = !playerLife.dontHit && dist <= maxDist && CanSee();
		if (sees && OptionsMenu.difficulty != 0) Attack();

		if (attacking) {
			if (sees) {
				// stop just short of the player
				toPos = target.position + (transform.position - target.position).normalized * hitRange * 0.5f;
				hitTimer -= Time.deltaTime;
				if (dist <= hitRange && hitTimer <= 0) {
					hitTimer = hitRate;
					playerLife.Hit(RobotAI.HitAngle(transform.position), true);
				}
			}
			else {
				forget += Time.deltaTime;
				if (forget > forgetTime) {
					attacking = false;
					toPos = homePos;
				}
			}
			Fly(attackSpeed);
		}
		else {
			if ((transform.position - toPos).sqrMagnitude < 0.01f) {
				toPos = homePos + Random.insideUnitSphere * wanderDist;
			}
			Fly(speed);
		}
	}

	void Fly (float s) {
		Vector3 to = toPos - transform.position;
		transform.position = Vector3.MoveTowards(transform.position, toPos, s * Time.deltaTime);
		Vector3 look = attacking ? target.position - transform.position : to;
		if (look.sqrMagnitude > 0.0001f) {
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(look), 5f * Time.deltaTime);
		}
	}

	bool CanSee () {
		if (Physics.Raycast(transform.position, target.position - transform.position, out hit, maxDist, LayerMaskHelper.EverythingBut(2, 9))) {
			return hit.transform.name == "_Player" || hit.transform.name == "DetectCol";
		}
		return false;
	}

	void Attack () {
		if (!enabled) return;
		attacking = true;
		forget = 0;
		toPos = target.position;
	}
}
