/*
 * Starting after one second, flips the collider every half second, and Derp turns it off again a
 * frame later. So it is on for one frame at most.
 */
using UnityEngine;
using System.Collections;

public class TriggerToggle : MonoBehaviour {
	
	// Use this for initialization
	void Start () 
	{
	
		InvokeRepeating("ToggleTrigger", 1.0f, 0.5f);
		
	}
	
	void ToggleTrigger()
	{
		GetComponent<Collider>().enabled = !GetComponent<Collider>().enabled;
		if (gameObject.activeSelf && gameObject.activeInHierarchy)
			StartCoroutine ("Derp");
	}
	
	IEnumerator Derp()
	{	yield return 0;
		GetComponent<Collider>().enabled = false;
	}
	
}
