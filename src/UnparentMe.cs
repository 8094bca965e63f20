/*
 * Sets up the object when it wakes: it can rename it, detach it from its parent, or reset its
 * rotation and centre it for GUI use. Start then detaches it. DoSound plays a clip at most once
 * per five seconds, and ChangeLayerThing briefly swaps a child collider's layer.
 */
using UnityEngine;
using System.Collections;

public class UnparentMe : MonoBehaviour 
{
	
	public bool isGUI;
	public bool subText;
	public string newName;
	public bool when = true;
	bool canPlay = true;
	
	public AudioSource aud;
	
	public bool checkThing;
	public AutoFire autoFire;
	
	public bool doBug;
	
	// Use this for initialization
	void Awake () 
	{
		// Renaming happens before Start, so a newName of Stick gets the delayed detach.
		if (newName.Length > 1)
		transform.name = newName;
		
		if (when)
		transform.parent = null;
		
		if (isGUI)
		{
			transform.position = new Vector3(0.5f, 0.5f, transform.position.z);
			transform.eulerAngles = Vector3.zero;
		}
		
		if (subText)
		{
			transform.eulerAngles = Vector3.zero;
		}
	}
	
	void Start () 
	{
		// An object named Stick detaches after two seconds, and only if it is still active then.
		// Every other object detaches now, whatever when is set to.
		if (transform.name=="Stick")
			Invoke ("TurnOff", 2.0f);
		else
			transform.parent = null;
	}
	
	void TurnOff()
	{
		if (gameObject.activeInHierarchy)
		transform.parent = null;
	}
	
	void DoSound()
	{
		if (canPlay)
		{
			if (aud.gameObject.activeSelf && aud.enabled)
			{
				if (checkThing && !autoFire.enabled)
				{
					aud.Play();
				}
				if (!checkThing)
				{
					aud.Play();
				}
				// The five-second cooldown starts even when checkThing blocks playback because
				// autoFire is enabled.
				canPlay = false;
				Invoke ("ResetS", 5.0f);
			}
		}
	}
	
	void ResetS()
	{
		canPlay = true;
	}

	IEnumerator ChangeLayerThing()
	{
		// Layer 14 holds for 0.4 s, then the collider ends on layer 8 whatever its layer was
		// before.
		transform.GetComponentInChildren<Collider>().gameObject.layer = 14;	
		yield return new WaitForSeconds(0.4f);
		transform.GetComponentInChildren<Collider>().gameObject.layer = 8;
	}
	
}
