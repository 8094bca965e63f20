using UnityEngine;

public class EndMusic : MonoBehaviour {

	// Use this for initialization
	void Awake ()
	{
        DontDestroyOnLoad(this.gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	    if (Application.loadedLevelName == "Intro")
	    {
	        Destroy(this.gameObject);
	    }
	}
}
