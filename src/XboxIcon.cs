/*
 * Shows the controller hint texture when a controller is in use, and hides it otherwise. For the
 * flashlight variant it swaps between txt and this object's own text. Pressing the flashlight
 * input removes the whole parent hint.
 */
using UnityEngine;

public class XboxIcon : MonoBehaviour 
{
	
	public bool flashlight;
	
	public GUIText txt;
	
	void Awake () 
	{
		if (ControllerCheck.isController)
		{
			GetComponent<GUITexture>().enabled = true;
			if (flashlight)
				{
					txt.enabled = false;
					GetComponent<GUIText>().enabled = true;
				}
		}
			
	}
	
	void Update()
	{
		// The layer follows the parent on every frame, except when time is scaled, for example
		// while paused; then it is forced to 11.
		gameObject.layer = transform.parent.gameObject.layer;
		
		if (Time.timeScale!=1)
			gameObject.layer = 11;
		
		if (ControllerCheck.isController)
		{
			GetComponent<GUITexture>().enabled = true;
			if (flashlight)
				{
					txt.enabled = false;
					GetComponent<GUIText>().enabled = true;
					if (cInput.GetKeyDown("Flashlight") || Input.GetKeyDown(KeyCode.Joystick5Button3))
						Destroy (transform.parent.gameObject);
				}
		}
		else
		{
			GetComponent<GUITexture>().enabled = false;
			if (flashlight)
				{
					txt.enabled = true;
					GetComponent<GUIText>().enabled = false;
					if (cInput.GetKeyDown("Flashlight") || Input.GetKeyDown(KeyCode.Joystick5Button3))
						Destroy (transform.parent.gameObject);
				}
		}
	
	}
	
}
