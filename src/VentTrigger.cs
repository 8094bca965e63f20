/*
 * Sets the shared static isInVent flag while DetectCol stays inside a ventCheck trigger and the
 * player's height is exactly 1.0. It clears the flag when DetectCol leaves any trigger of this
 * type.
 */
using UnityEngine;
using System.Collections;

public class VentTrigger : MonoBehaviour 
{
	
	public bool ventCheck;
	
	public static bool isInVent = false;
	
	CharacterController player;
	
	void Awake()
	{
		// The player is taken to be the main camera's parent, which must carry a
		// CharacterController.
		player = Camera.main.transform.parent.GetComponent<CharacterController>();
		if (GetComponent<Renderer>())
			GetComponent<Renderer>().enabled = false;
	}
	
	IEnumerator Start()
	{
		// The collider stays off for the first second, so no vent events fire right after loading.
		GetComponent<Collider>().enabled = false;
		yield return new WaitForSeconds(1f);
		GetComponent<Collider>().enabled = true;
	}
	
	void OnTriggerStay(Collider other) 
	{
		if (other.transform.name.CompareTo("DetectCol") ==0)
			if (ventCheck && player.height==1.0f)
			{
				isInVent = true;
			}
	}
	
	void OnTriggerExit(Collider other) 
	{
		if (other.transform.name=="DetectCol")
		{
			isInVent = false;
		}
	}
	
}
