/*
 * Tracks which audio logs have been found and plays them one at a time. Each SubtitleManager
 * registers its own AudioSource into tapes at its index and marks logz when its voice clip plays.
 */
using UnityEngine;

public class StoredLogs : MonoBehaviour {

	public bool[] logz;
	public AudioSource[] tapes;
	public AudioClip stopSound;

	void Start () {
	
	}
	
	/// <summary>
	/// Acts as a toggle. Choosing a tape that is already playing stops it and plays the AudioSource
	/// on its parent. Choosing any other tape first stops every other playing tape, then starts the
	/// chosen one with its subtitles.
	/// </summary>
	public void CheckandPlay (int ind) {
		if(tapes[ind].isPlaying){
			tapes[ind].SendMessage("ResetSubs");
			tapes[ind].Stop ();
			tapes[ind].transform.parent.GetComponent<AudioSource>().Play();
		} else {
			for(int i = 0; i < logz.Length; i++){
				if(tapes[i].isPlaying){
					tapes[i].Stop();
					tapes[i].SendMessage("ResetSubs");
				}
			}
			tapes[ind].SendMessage("ResetSubs");
			// Reloads the voice clip, because the same AudioSource may have been given another
			// clip.
			tapes[ind].clip = tapes[ind].GetComponent<SubtitleManager>().voiceClip;
			tapes[ind].Play();
			// A low-pass filter is added to the main camera only once, and nothing here removes
			// it.
			if(!Camera.main.GetComponent<AudioLowPassFilter>()){
				Camera.main.gameObject.AddComponent<AudioLowPassFilter>();
			}
			tapes[ind].SendMessage("PlaySubtitle");
			Cursor.visible = false;
			Cursor.lockState = CursorLockMode.Locked;
		}
	}

	/// <summary>
	/// Debug builds only: pressing B marks every log as found.
	/// </summary>
	void Update(){
		if(Input.GetKeyDown(KeyCode.B)){
			if(InterAction.isBug){
				for(int i = 0; i < logz.Length; i++){
					logz[i] = true;
				}
			}
		}
	}
}
