/*
 * Removes its object one and a half seconds after it starts.
 */
using UnityEngine;
using System.Collections;

public class cInputDemoDestroy : MonoBehaviour 
{
	IEnumerator Start () 
	{
		yield return new WaitForSeconds(1.5f);
		Destroy (gameObject);
	}
}
