/*
 * Sets the object active exactly when "stored KonamiCode is 2" agrees with enabledOnCode; in the
 * editor it stays active.
 */
using UnityEngine;

public class KonamiDisable : MonoBehaviour {
	public bool enabledOnCode = true;
	
	void Awake(){
		if(PlayerPrefs.GetInt("KonamiCode") == 2){
			gameObject.SetActive(enabledOnCode);
		} else {
			gameObject.SetActive(!enabledOnCode);
		}
        if(Application.isEditor){
			gameObject.SetActive(true);
		}
	}
}
