/*
 * After the first frame ends, toggles the cGUI menu unless cInput is scanning.
 */
using UnityEngine;
using System.Collections;

public class cInputDemoPlanes : MonoBehaviour {
	
	IEnumerator Start () 
	{
		yield return new WaitForEndOfFrame();
		
		if (!cInput.scanning)
			cGUI.ToggleGUI();
	}
	
}
