using UnityEngine;

/// <summary>
/// An empty component: its Start does nothing, so adding it has no effect.
/// </summary>
public class cInputDemoSetup : MonoBehaviour {

	void Start () 
	{
	}
	
}
