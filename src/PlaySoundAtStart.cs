/*
 * Plays the attached AudioSource two seconds after the object starts.
 */
using UnityEngine;
using System.Collections;

public class PlaySoundAtStart : MonoBehaviour 
{

	IEnumerator Start ()
	{

		yield return new WaitForSeconds (2);
		GetComponent<AudioSource>().Play();

	}

}
