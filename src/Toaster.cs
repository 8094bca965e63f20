/*
 * Drives a toaster. ToasterCheck counts pulls and starts Cooking, which lowers the lever, heats
 * the coils, browns the toast and, ten and a half seconds later, starts PoppingUp. PoppingUp
 * pushes the toast up and raises the lever. While cooking, the toast and lever lose their Interact
 * tag, and PoppingUp puts it back. A third pull, or any pull once burnt, also runs Smoking and
 * marks the toast burnt.
 */
using UnityEngine;
using System.Collections;

public class Toaster : MonoBehaviour {
	
	private int timesPulled;
	
	private bool isBurnt;
	
	public Material toasterCoils;
	
	public Color oColor;
	
	public Color lightRed;
	
	public Color darkRed;
	
	public Color lightBrown;
	
	public Color darkBrown;
	
	public Color reallyDarkBrown;
	
	public ParticleSystem smoke;
	
	public GameObject toast;
	
	public AudioClip[] sounds;
	
	public LockPosition toastPos;
	
	void Start() 
	{
		toasterCoils.color = oColor;
	}
	
	void ToasterCheck()
	{
		// Once burnt, every pull is handled as the third, so the smoke and the darkest colours
		// repeat.
		if (!isBurnt)
		{
			timesPulled += 1;
		}
		else
		{
			timesPulled = 3;
		}
		switch (timesPulled)
		{
		case 1:
			StartCoroutine("Cooking");
			break;
		case 2:
			StartCoroutine("Cooking");
			break;
		case 3:
			StartCoroutine("Cooking");
			// Stopping before starting keeps only one Smoking sequence running.
			StopCoroutine("Smoking");
			StartCoroutine("Smoking");
			isBurnt = true;
			if (toast.GetComponent<Renderer>().enabled)
				toast.transform.name = "Burnt";
			timesPulled = 0;
			break;
		}
	}
	
	IEnumerator Cooking()
	{
		// A pull during a pop-up cancels the lever's rise, because PoppingUp is stopped here.
		StopCoroutine("PoppingUp");
		toastPos.maxY = 0.017f;
		GetComponent<AudioSource>().clip = sounds[0];
		GetComponent<AudioSource>().Play();
		toast.tag = "Untagged";
		// Layer 2 is Unity's Ignore Raycast layer, which keeps the toast out of raycasts until
		// PoppingUp sets it back to 0.
		toast.layer = 2;
		transform.tag = "Untagged";
		
		Vector3 newPos = Vector3.zero;
		// newPos starts at zero rather than at the current position; at 3 units per second the
		// lever reaches -0.16 in about 0.05 s.
		while (transform.localPosition.y >= -0.16f)
		{
			
			if (newPos.y > -0.16f)
				newPos.y -= 3.0f * Time.deltaTime;		
			transform.localPosition = newPos;
			yield return null;
		}
		transform.localPosition = new Vector3 (0.0f, -0.16f, 0.0f);
		
		yield return new WaitForSeconds (0.5f);
		toasterCoils.color = darkRed;
		yield return new WaitForSeconds (5.0f);
		// The colour follows the pull count at this moment, five and a half seconds after
		// lowering: 1 gives lightBrown and 2 gives darkBrown.
		if (timesPulled == 1)
		{
			toast.GetComponent<Renderer>().materials[1].color = lightBrown;
		}
		else if (timesPulled == 2)
		{
			toast.GetComponent<Renderer>().materials[1].color = darkBrown;
		}
		else if (timesPulled == 3)
		{
			toast.GetComponent<Renderer>().materials[1].color = reallyDarkBrown;
			toast.GetComponent<Renderer>().materials[0].color = darkBrown;
		}
		yield return new WaitForSeconds(5.0f);
		StartCoroutine("PoppingUp");
	}
	
	IEnumerator Smoking()
	{
		yield return new WaitForSeconds (2.0f);
		if (smoke)
		{
			smoke.Play();
		}
		yield return new WaitForSeconds (5.0f);
		toast.GetComponent<Renderer>().materials[1].color = reallyDarkBrown;
		toast.GetComponent<Renderer>().materials[0].color = darkBrown;
		yield return new WaitForSeconds(5.0f);
		if (smoke)
		{
			smoke.Stop();
		}
	}
	
	IEnumerator PoppingUp()
	{
		Vector3 newPos = Vector3.zero;
			toast.tag = "Interact";
			toastPos.maxY = 0.187f;
			toast.GetComponent<Rigidbody>().WakeUp();
			toast.GetComponent<Rigidbody>().AddForce(Vector3.up * 165.0f);
			GetComponent<AudioSource>().clip = sounds[1];
			GetComponent<AudioSource>().Play();
			yield return null;
		while (transform.localPosition.y < 0.0f)
		{
			if (newPos.y < 0.0f)
				newPos.y += 3.0f * Time.deltaTime;
			transform.localPosition = newPos;
			yield return null;
		}
			transform.localPosition = Vector3.zero;
		transform.tag = "Interact";
		toast.layer = 0;
		yield return new WaitForSeconds(1.0f);
		toasterCoils.color = oColor;
	}
}
