using UnityEngine;

/// <summary>
/// One of the ship's PA speakers (children of the PA root, which holds RandomSpeaker).
/// SpeakerMessage plays announcement id from messagesEng, PlayRandomSound one of randomSoundsEng,
/// StopMessage cuts it off. isSpeaking is set while an announcement plays, so the ambient sounds
/// wait for it.
/// </summary>
public class LoudSpeaker : MonoBehaviour {

	public static GameObject main;
	public static bool isSpeaking;

	public AudioClip[] messagesEng;
	public AudioClip[] randomSoundsEng;

	AudioSource speaker;
	bool playing;

	void Awake () {
		main = transform.parent.gameObject;
		isSpeaking = false;
		speaker = GetComponent<AudioSource>();
	}

	void Update () {
		if (playing && !speaker.isPlaying) {
			playing = false;
			isSpeaking = false;
		}
	}

	public void SpeakerMessage (int id) {
		Speak(messagesEng[id]);
	}

	public void PlayRandomSound (int index) {
		Speak(randomSoundsEng[index]);
	}

	void StopMessage () {
		speaker.Stop();
		playing = false;
		isSpeaking = false;
	}

	void Speak (AudioClip clip) {
		speaker.clip = clip;
		speaker.Play();
		playing = true;
		isSpeaking = true;
	}
}
