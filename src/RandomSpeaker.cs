/*
 * Drives announcements on every child LoudSpeaker. Awake schedules the first PlaySound after
 * 120–240 s, or 30–60 s once HasSaved is set. PlaySound reschedules itself after 450–600 s and
 * RandomSound after 200–300 s. It then stays silent while an audio log or the first AudioSource
 * under this object plays, or while the player isBlack. Otherwise it picks a message id from the
 * save progress flags and falls back to a random sound.
 */
using UnityEngine;

public class RandomSpeaker : MonoBehaviour {
	private float length;
	public AudioSource[] audiologs;
	public SaveGame save;
	public Life playerLife;

	private LoudSpeaker[] speakers;
	void Awake () {
		if(PlayerPrefs.GetInt("HasSaved") == 0) {
			Invoke("PlaySound", Random.Range(120, 240));
		}
		
		else {
			Invoke("PlaySound", Random.Range(30, 60));
		}
		
		// Taken from the first LoudSpeaker; every speaker gets the same index, so they all play
		// the same clip.
		length = GetComponentInChildren<LoudSpeaker>().randomSoundsEng.Length;
		speakers = GetComponentsInChildren<LoudSpeaker>();
		BroadcastMessage("PlayBlankSound", SendMessageOptions.DontRequireReceiver);
	}
	
	void Update () {
		if(InterAction.isBug) {
			if(Input.GetKeyDown(KeyCode.Alpha6)) {
				for(int i = 0; i < speakers.Length; i++) {
					speakers[i].SpeakerMessage(15);
				}
			}

			if(Input.GetKeyDown(KeyCode.Alpha1)) {
				PlaySound();
			}

			if(Input.GetKeyDown(KeyCode.Alpha7)) {
				BroadcastMessage("SpeakerMessage", 5, SendMessageOptions.DontRequireReceiver);
			}

			if(Input.GetKeyDown(KeyCode.Alpha8)) {
				// The int Range gives 0..14.
				BroadcastMessage("SpeakerMessage", Mathf.Round(Random.Range(0, 15)), SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	void SpeakerMessage() { 
		for(int i = 0; i < speakers.Length; i++) {
			speakers[i].gameObject.SetActive(true);
		}
	}

	void PlaySound() { 
		// Rescheduled first, so the early returns below don't end the loop.
		Invoke("PlaySound", Random.Range(450,600));
		Invoke("RandomSound", Random.Range(200,300));

		for(int i = 0; i < audiologs.Length; i++) {
			if(audiologs[i].isPlaying) {
				return;
			}
		}
		
		// The search includes inactive children and checks this object first, so [0] is this
		// object's own AudioSource if it has one.
		if(playerLife.isBlack || GetComponentsInChildren<AudioSource>(true)[0].isPlaying) {
			return;
		}

		// The checks run in priority order and the first match wins: pressedGo 1 with
		// canisterFinished 0 sends 5 even when engineFinished is 0.
		if(save.pressedGo == 1 && save.canisterFinished == 1) {
			for(int i = 0; i < speakers.Length; i++) {
				speakers[i].SpeakerMessage(6);
			}

			return;
		}

		if(save.pressedGo == 1 && save.canisterFinished == 0) {
			for(int i = 0; i < speakers.Length; i++) {
				speakers[i].SpeakerMessage(5);
			}

			return;
		}
		
		if(save.engineFinished == 0) {
			for(int i = 0; i < speakers.Length; i++) {
				speakers[i].SpeakerMessage(8);
			}
			
			return;
		}

		if(save.canisterFinished == 0) {
			for(int i = 0; i < speakers.Length; i++) {
				speakers[i].SpeakerMessage(15);
			}

			return;
		}

		if(save.pressedGo == 0 && save.auxThing[7]) {
			for(int i = 0; i < speakers.Length; i++) {
				speakers[i].SpeakerMessage(7);
			}

			return;
		}

		RandomSound();
	}

	void RandomSound() {
		for(int i = 0; i < audiologs.Length; i++) {
			if(audiologs[i].isPlaying) {
				return;
			}
		}

		if(playerLife.isBlack || GetComponentsInChildren<AudioSource>(true)[0].isPlaying) {
			return;
		}
		
		float random = Random.Range(0, length);
		for(int i = 0; i < speakers.Length; i++) {
			// The float is truncated to an int index.
			speakers[i].PlayRandomSound((int)random);
		}
	}
}
