/*
 * Moves the crosshair texture to the inset for the current weapon whenever the UFPS player
 * switches weapons, unless dontFire is set. DisableMe hands display over to the parent texture.
 */
using UnityEngine;

public class WeaponCrosshairs : MonoBehaviour 
{
	
	public Rect[] newRect;
	
	public int current;
	
	public vp_FPSPlayer shooter;
	
	// Update is called once per frame
	void Update () 
	{
		if (current!=shooter.CurrentWeaponID && !shooter.dontFire)
		{
			current = shooter.CurrentWeaponID;
			ChangeRect (current);
		}
	}
	
	void ChangeRect(int i)
	{
		GetComponent<GUITexture>().enabled = true;
		// Weapon IDs start at 1, so weapon 1 uses newRect[0].
		GetComponent<GUITexture>().pixelInset = newRect[i-1];
	}
	
	void DisableMe()
	{
		GetComponent<GUITexture>().enabled = false;
		transform.parent.GetComponent<GUITexture>().enabled = true;
	}
	
	void EnableMe()
	{
		if (!shooter.dontFire)
		GetComponent<GUITexture>().enabled = true;
	}
	
}
