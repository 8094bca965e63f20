using UnityEngine;

/// <summary>
/// Hides the reset text at start, and reloads the Main (C#) scene when its collider is clicked.
/// </summary>
public class cInputDemoRestart : MonoBehaviour {
	
	public GUIText resetText;
	
	
	void Start () {
	
		resetText.enabled = false;
		
	}
	
	void OnMouseDown () 
	{
		Application.LoadLevel("Main (C#)");
	}
	
}
