/*
 * Handles one key of a code keypad. SetNum appends this key's currentNum to the shared display
 * text. It plays correctSound when the text equals wanted, and plays errorSound and clears the
 * text half a second later once the text reaches four or more wrong characters. After a further
 * 0.2 s it releases theAction.busy for the next press. While the pad is on screen, Update watches
 * for the correct code, then unlocks and opens conDoor and disables itself.
 */
using UnityEngine;
using System.Collections;

public class PadButton : MonoBehaviour 
{
	
	public TextMesh gText;
	public bool isReady;
	public string currentNum;
	public AudioClip errorSound;
	public AudioClip correctSound;
	public InterAction theAction;
	public string wanted;
	public AutoDoor conDoor;
	private bool isVisible;
	
	void Start ()
	{
		// Detaches from the parent at start, so later parent transforms no longer move this
		// object.
		transform.parent = null;
	}
	
	void Update ()
	{

		if (isVisible)
		{

			if (gText.text == wanted)
			{
				
				isReady = true;
				// Untagging stops this object from being treated as an interactable key after the
				// code is solved.
				transform.tag = "Untagged";

				if (conDoor)
				{

					conDoor.isLocked = false;
					conDoor.OpenDoor ();
					enabled = false;

				}

			}

		}

	}

	void OnBecameVisible ()
	{

		isVisible = true;

	}

	void OnBecameInvisible ()
	{

		isVisible = false;

	}
	
	public IEnumerator SetNum () 
	{	
		gText.text += currentNum + string.Empty;
		
		
		if(gText.text == wanted)
		{
			
			isReady = true;
			GetComponent<AudioSource>().PlayOneShit(correctSound, AudioListener.volume);
			
		} else if (gText.text.Length > 3) {
			
			GetComponent<AudioSource>().PlayOneShit(errorSound, AudioListener.volume);
			
			yield return new WaitForSeconds(0.5f);
			
			gText.text = string.Empty;
			
		}

		// Runs the door check right away instead of waiting for the next frame.
		Update();
		
		yield return new WaitForSeconds(0.2f);
		theAction.busy = false;
		
	}
	
}
