/*
 * Hides its own renderer and ignores triggers for the first second. After that, the main camera's
 * far clip plane is 2500 while the object named "DetectCol" is inside the trigger and 100 after it
 * leaves.
 */
using UnityEngine;
using System.Collections;

public class PlanetTrigger : MonoBehaviour 
{
	
	private void Awake ()
	{

		if (GetComponent<Renderer>())
		{

			GetComponent<Renderer>().enabled = false;

		}
	}

	IEnumerator Start ()
	{

		GetComponent<Collider>().enabled = false;

		yield return new WaitForSeconds (1);

		GetComponent<Collider>().enabled = true;

	}
	
	void OnTriggerEnter (Collider other)
	{

		if (other.transform.name == "DetectCol")
		{

			Camera.main.farClipPlane = 2500;

		}

	}

	void OnTriggerExit (Collider other)
	{

		if (other.transform.name == "DetectCol")
		{

			Camera.main.farClipPlane = 100;

		}
		
	}
	
}
