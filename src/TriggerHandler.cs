/*
 * Sits on the player's trigger and forwards hits to the Arcade on _Game. A Zambie contact sends
 * ManDead; a Crown pickup unlocks an achievement, hides the crown and sends GetCrown.
 */
using UnityEngine;

public class TriggerHandler : MonoBehaviour
{
private Arcade arcade; 

void Start ()
{
arcade = GameObject.Find("_Game").GetComponent<Arcade>(); 
}

void OnTriggerEnter(Collider other) 
{
	if(other.transform.name == "Zambie")
	{
	arcade.SendMessage("ManDead", SendMessageOptions.DontRequireReceiver);
	}
	if(other.transform.name == "Crown")
	{
	SteamManager.SetCheevo("cheev_king");	
	// The crown is hidden and its collider turned off, so it cannot be collected a second time.
	other.transform.GetComponent<Renderer>().enabled = false;
	other.GetComponent<Collider>().enabled = false;
	
	arcade.SendMessage("GetCrown", SendMessageOptions.DontRequireReceiver);
	}

}
}
