using UnityEngine;

public class ClothDisable : MonoBehaviour {
	
	Cloth cloth;

	void Start () {
		cloth = GetComponent<Cloth>();
	}
	
	// Update is called once per frame
	void Update () {
		if(Time.timeScale != 1){
			cloth.enabled = false;
		}else{
			if(!cloth.enabled){
				cloth.enabled = true;
			}

		}
	}
}
