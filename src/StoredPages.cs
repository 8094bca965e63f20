/*
 * Stores collected-page flags and, after a two-second delay, hides the in-world object of each
 * page already collected; pageObj[i] must match pages[i].
 */
using UnityEngine;
using System.Collections;

public class StoredPages : MonoBehaviour {

	public bool[] pages;
	public GameObject[] pageObj;

	// Use this for initialization
	IEnumerator Start () {
		// The delay lets other scripts set the page flags before visibility is applied.
		yield return new WaitForSeconds(2f);
		for(int i = 0; i < pages.Length; i++){
			// A collected page (true) is deactivated, and an uncollected one stays visible.
			pageObj[i].SetActive(!pages[i]);
		}
	}

	void Update(){
		if(Input.GetKeyDown(KeyCode.B)){
			if(InterAction.isBug){
				for(int i = 0; i < pages.Length; i++){
					pages[i] = true;
				}
			}
		}
	}
	
}
