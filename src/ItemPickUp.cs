/*
 * Finishes a pickup: once thing comes within 0.5 units, or a collider named wanted enters this
 * trigger, thing is activated, the DragRigidbody on _Game is switched off and this object
 * deactivates itself.
 */
using UnityEngine;

public class ItemPickUp : MonoBehaviour {
	public GameObject thing;
	public string wanted;
	DragRigidbody dragger;
	public float dist;
	
	void Awake(){
		GameObject game = GameObject.Find("_Game");
		dragger = game.GetComponent<DragRigidbody>();
	}
	
	void Update(){
		dist = Vector3.Distance(thing.transform.position, this.transform.position);
		if(dist < 0.5f){
			thing.SetActive(true);
			dragger.on = false;
			gameObject.SetActive(false);
		}
	}
	
	void OnTriggerEnter(Collider other){
		if(other.transform.name == wanted){
			thing.SetActive(true);
			dragger.on = false;
			gameObject.SetActive(false);
		}
	}
}
