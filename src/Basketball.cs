using UnityEngine;

/// <summary>
/// Carries the basketball in front of the camera. InterAction's Basketball handler hides the
/// ball in the world and shows ballHolder (the held ball); Shoot throws it where the camera looks,
/// and DropBall (on the player's death) lets it fall where it is held.
/// </summary>
public class Basketball : MonoBehaviour {

	public GameObject ball;
	public Renderer ballHolder;
	public bool hasBall;
	public float throwForce = 8f;

	void Update () {
		if (hasBall && Time.timeScale == 1f && cInput.GetKeyDown("Shoot")) {
			Release(transform.forward * throwForce);
		}
	}

	public void DropBall () {
		if (hasBall) {
			Release(Vector3.zero);
		}
	}

	private void Release (Vector3 velocity) {
		hasBall = false;
		ballHolder.enabled = false;
		ballHolder.transform.parent.gameObject.SetActive(false);
		ball.transform.position = ballHolder.transform.position;
		ball.GetComponent<Renderer>().enabled = true;
		ball.GetComponent<AudioSource>().mute = false;
		ball.GetComponent<Rigidbody>().velocity = velocity;
	}
}
