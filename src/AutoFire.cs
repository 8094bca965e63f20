using UnityEngine;

/// <summary>
/// The gun of a turret or an armed robot. While enabled it fires down its forward axis every
/// fireRate seconds that the player stands in its line of fire, and each shot hits the player.
/// ShooterAI enables it once the turret has turned on the player. myLayer is the layer its ray
/// looks for besides the walls (the player's); a terminal that shuts the turret down sets it to 2
/// (Ignore Raycast), so the gun can no longer hit the player.
/// </summary>
public class AutoFire : MonoBehaviour {

	public int myLayer = 11;
	public float fireRate = 0.5f;
	public float range = 30f;
	public AudioClip fireSound;

	Life playerLife;
	RaycastHit hit;
	float timer;

	void Start () {
		playerLife = Camera.main.transform.parent.GetComponent<Life>();
	}

	void Update () {
		timer -= Time.deltaTime;
		if (timer > 0 || playerLife.dontHit) return;

		if (Physics.Raycast(transform.position, transform.forward, out hit, range, LayerMaskHelper.OnlyIncluding(0, myLayer))) {
			if (hit.transform.name == "_Player" || hit.transform.name == "DetectCol") {
				timer = fireRate;
				GetComponent<AudioSource>().PlayOneShot(fireSound, AudioListener.volume);
				playerLife.Hit(RobotAI.HitAngle(transform.position), true);
			}
		}
	}
}
