/*
 * Releases the assigned RobotAI by clearing its wait flag, then removes itself. This happens when
 * DetectCol enters or, with fuckit set, after two seconds. A saved game removes the trigger at
 * once.
 */
using UnityEngine;

public class TriggerEnemy : MonoBehaviour {
	
	public RobotAI enemy;
	
	public bool fuckit;
	
	// Use this for initialization
	void Start () 
	{
		GetComponent<Renderer>().enabled = false;
		if (PlayerPrefs.GetInt("HasSaved") == 1)
		{
			Destroy(gameObject);
		}
		if (fuckit)
			Invoke("shite", 2.0f);
	}
	
	void OnTriggerEnter(Collider other) 
	{	
		if (other.transform.name=="DetectCol")
		{
			enemy.wait = false;
			Destroy(gameObject);
		}
	}
	
	void shite()
	{
		enemy.wait = false;
		Destroy(gameObject);
	}
	
}
