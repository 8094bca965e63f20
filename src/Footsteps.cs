using UnityEngine;

/// <summary>
/// Plays a random footstep clip on _Game's AudioSource each stepLength metres the player walks
/// on the ground, so running steps come faster. InterAction disables it (and mutes the source)
/// while paused or reading; the volume is set again at each step.
/// </summary>
public class Footsteps : MonoBehaviour {

	public AudioClip[] steps;
	public float stepLength = 1.8f;
	public float volume = 0.5f;
	private CharacterController player;
	private AudioSource source;
	private float walked;

	void Start () {
		player = Camera.main.transform.parent.GetComponent<CharacterController>();
		source = GetComponent<AudioSource>();
	}

	void Update () {
		Vector3 vel = player.velocity;
		vel.y = 0f;
		if (!player.isGrounded) {
			return;
		}
		walked += vel.magnitude * Time.deltaTime;
		if (walked >= stepLength) {
			walked = 0f;
			source.clip = steps[Random.Range(0, steps.Length)];
			source.volume = volume;
			source.Play();
		}
	}
}
