/*
 * Records inputs as a list of direction and button names and watches for Up Up Down Down Left
 * Right Left Right B A. Stick axes add one entry per push, while keys and joystick buttons add one
 * per press. On a frame with no key pressed, the last ten entries are checked. A match sets a
 * Steam achievement, stores KonamiCode 2 in PlayerPrefs, and either plays the attached audio once
 * or loads the ArcadeSelection scene.
 */
using UnityEngine;
using System.Collections;

public class KonamiCode : MonoBehaviour {
 
     private bool busy;
	 
	 private bool busyy;
     
     private bool stop;
     
     ArrayList keyPressList = new ArrayList();
     
     bool okay = true;

     void Update () {
	 	// Each axis latches after one entry and is released only when it reads exactly 0, so
	 	// holding a direction adds nothing more.
	 	if(Input.GetAxisRaw("MenuJoyYxx") != 0){
			if(Input.GetAxisRaw("MenuJoyYxx") < 0 && !busyy){
				busyy = true;
				keyPressList.Add("Left");
			}
			if(Input.GetAxisRaw("MenuJoyYxx") > 0 && !busyy){
				busyy = true;
				keyPressList.Add("Right");
			}
		}
		
		if(Input.GetAxisRaw("MenuJoyYxx") == 0){
			busyy = false;
		}
		 
		 if(Input.GetAxisRaw("MenuJoyY") != 0){
			if(Input.GetAxisRaw("MenuJoyY") < 0 && !busy){
				busy = true;
				keyPressList.Add("Down");
			} else if(Input.GetAxisRaw("MenuJoyY") > 0 && !busy){
				busy = true;
				keyPressList.Add("Up");
			}
		}
		
		if(Input.GetAxisRaw("MenuJoyY") == 0){
			busy = false;
		}
		 
		 // The else chain records at most one key per frame; any other key is logged as Any Key,
		 // which breaks a partial sequence.
		 if(Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.JoystickButton0)){
         	keyPressList.Add("A");
		 } else if(Input.GetKeyDown(KeyCode.B) || Input.GetKeyDown(KeyCode.JoystickButton1)){
         	keyPressList.Add("B");
		 } else if(Input.GetKeyDown(KeyCode.UpArrow)){
         	keyPressList.Add("Up");
			// Pressing the Up arrow restarts a five-second window; once CheckOkay runs out, okay
			// stays false until the next Up arrow.
			okay = true;
			StopCoroutine("CheckOkay");
			StartCoroutine("CheckOkay");
		} else if(Input.GetKeyDown(KeyCode.DownArrow)){
         	keyPressList.Add("Down");
		} else if(Input.GetKeyDown(KeyCode.LeftArrow)){
         	keyPressList.Add("Left");
		} else if(Input.GetKeyDown(KeyCode.RightArrow)) {
         	keyPressList.Add("Right");
     	} else if (Input.anyKeyDown) {
         	keyPressList.Add("Any Key");
     	} else {
         	CheckKonamiCode();
         }
 	}
	
	IEnumerator CheckOkay(){
		yield return new WaitForSeconds(5f);
		okay = false;
	}
	
	void DoKonami(){
		SteamManager.SetCheevo("cheev_code");
		keyPressList.Clear();
		PlayerPrefs.SetInt("KonamiCode", 2);
		if(GetComponent<AudioSource>()){
			if(!stop){
				stop = true;
				GetComponent<AudioSource>().Play();
			}
		} else {
			Application.LoadLevel("ArcadeSelection");
		}
	}
 
     void CheckKonamiCode () {
         // With okay false, every idle frame appends Any Key, so the last entry can never be A and
         // no match happens.
         if(!okay){
		 	keyPressList.Add("Any Key");
			return;
		 }
         int keyCount = keyPressList.Count;
         // Requiring at least 10 entries guards the backward indexing; entries are compared newest
         // first.
         if (keyCount >= 10 && keyPressList[keyCount-1].ToString() == "A" 
            && keyPressList[keyCount-2].ToString() == "B" 
            && keyPressList[keyCount-3].ToString() == "Right" 
            && keyPressList[keyCount-4].ToString() == "Left" 
            && keyPressList[keyCount-5].ToString() == "Right"            
            && keyPressList[keyCount-6].ToString() == "Left"
            && keyPressList[keyCount-7].ToString() == "Down"
            && keyPressList[keyCount-8].ToString() == "Down"
            && keyPressList[keyCount-9].ToString() == "Up"
            && keyPressList[keyCount-10].ToString() == "Up"              
            )
         {
		   SteamManager.SetCheevo("cheev_code");
           keyPressList.Clear();
		   PlayerPrefs.SetInt("KonamiCode", 2);
         print("Konami Code!");
		 if(GetComponent<AudioSource>()){
			if(!stop){
				stop = true;
				GetComponent<AudioSource>().Play();
			}
		 } else {
			Application.LoadLevel("ArcadeSelection");
		 }
         }
     }
 }
