using UnityEngine;

/// <summary>
/// An empty component: its Start and Update do nothing.
/// </summary>
public class IntroStar : MonoBehaviour {

	void Start () 
	{
	}
	
	void Update () {
	
	}
}
