/*
 * Plays ambient sounds from a random point within 60 units of the player. Awake schedules
 * PlayRandomSound after 120–180 s. PlayRandomSound then reschedules itself every 120–360 s and
 * calls GoPlay with 75% chance, unless a loudspeaker is speaking or the player isBlack. GoPlay
 * steps through sounds with random pitch and volume, or, while crazy.lastCrazy is set, through
 * natureSounds with distortion on. StopAudio cuts playback afterwards.
 */
using UnityEngine;

public class RandomSounds : MonoBehaviour {
	/// <summary>
	/// One index is shared by both lists and starts at -1, so the first ++ gives 0. With r at 5 and
	/// three natureSounds, it wraps to 0.
	/// </summary>
	private int r = -1;
	public AudioClip[] sounds;
	public AudioClip[] natureSounds;
	private Transform playerRoot;
	public AudioSource speaker;
	public HallucinateEffects crazy;
	public AudioSource audio;
	private Life player;
	public AudioClip[] csounds;

	void Awake () {
		audio = GetComponent<AudioSource>();
		Invoke("PlayRandomSound", Random.Range(120,180));
		playerRoot = Camera.main.transform.parent;
		// Detached so the player's movement doesn't carry the source, letting positions be placed
		// in world space.
		transform.parent = null;
		player = playerRoot.GetComponentInChildren<Life>();
	}
	
	void Update () {
		if(Input.GetKeyDown(KeyCode.Alpha3) && InterAction.isBug) {
			GoPlay();
		}

		if(Input.GetKeyDown(KeyCode.Alpha2) && InterAction.isBug) {
			CrazySounds();
		}
	}

	void GoPlay() {
		transform.position = Random.insideUnitSphere * 60 + playerRoot.transform.position;
		
		if(!crazy.lastCrazy) {
			r++;
			
			if(r > sounds.Length - 1) {
				r = 0;
			}
			
			// Skipped while the speaker plays, so ambient sounds never overlap announcements.
			if(!speaker.isPlaying) {
				// Cancels the earlier stop so it can't cut off the new clip.
				CancelInvoke("StopAudio");
				GetComponent<AudioDistortionFilter>().enabled = false;
				audio.pitch = Random.Range(0.5f, 1f);
				audio.volume = Random.Range(0.35f, 0.9f);
				audio.clip = sounds[r];
				audio.Play();
				// At pitch 0.5 a clip lasts twice as long, so doubling covers the lowest pitch.
				Invoke("StopAudio", audio.clip.length * 2);
			}
		}
		else {
			r++;

			if(r > natureSounds.Length - 1) {
				r = 0;
			}
			
			if(!speaker.isPlaying && !GetComponent<AudioSource>().isPlaying) {
				// Follows the camera, so the distorted sound stays with the head.
				transform.parent = Camera.main.transform;
				gameObject.SetActive(true);
				CancelInvoke("StopAudio");
				GetComponent<AudioDistortionFilter>().enabled = true;
				audio.pitch = 1f;
				audio.volume = 1.0f;
				audio.clip = natureSounds[r];
				audio.Play();
				Invoke("StopAudio", audio.clip.length + 2);
			}
		}
	}

	void StopAudio() {
		GetComponent<AudioDistortionFilter>().enabled = false;
		// Toggling the AudioSource off and on stops playback.
		audio.enabled = false;
		audio.enabled = true;
	}

	void PlayRandomSound() {
		gameObject.SetActive(true);

		if(Random.value < 0.75f && !LoudSpeaker.isSpeaking && !player.isBlack) {
			GoPlay();
		}

		// Reschedules even when nothing played.
		Invoke("PlayRandomSound", Random.Range(120,360));
	}

	void CrazySounds() {
		transform.position = Random.insideUnitSphere * 60 + playerRoot.transform.position;
		
		int randomCSound = Random.Range(0, csounds.Length);
		
		if(!speaker.isPlaying) {
			audio.pitch = 1f;
			// Quiet, and no StopAudio is scheduled, so the clip plays to its end.
			audio.volume = 0.045f;
			audio.clip = csounds[randomCSound];
			audio.Play();
		}
	}
}
