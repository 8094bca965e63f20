/*
 * Flies a projectile along its up axis and hands the hit to the parent's vp_Bullet. Each frame it
 * raycasts rayLength ahead with the mask from LayerMaskHelper.EverythingBut(2, 11). On a hit it
 * snaps to the hit point, enables the bullet with the hit layer and name, and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class LaserBeam : MonoBehaviour {
	public float speed = 100.0f;
	public float rayLength = 4.0f;
	vp_Bullet bullet;
	RaycastHit hit;
	public GameObject bulletObject;
	GameObject p;
	static int derp;
	static int derp2;
	public bool doLight = true;
	
	void Awake(){
		bullet = transform.parent.GetComponent<vp_Bullet>();
	}
	
	/// <summary>
	/// The beam self-destructs after 5 seconds, and with doLight set its light is held off for the
	/// first 0.1 seconds.
	/// </summary>
	IEnumerator Start (){
		gameObject.layer = 29;
		if(GetComponent<Light>() && doLight){
			GetComponent<Light>().enabled = false;
		}
		Destroy(gameObject, 5f);
		yield return new WaitForSeconds(0.1f);
		if(GetComponent<Light>()){
			GetComponent<Light>().enabled = true;
		}		
	}
 	
	void Update () {
		GetComponent<Rigidbody>().velocity = transform.up * speed;
		Ray ray = new Ray(transform.position, transform.up);
		if(Physics.Raycast(ray, out hit, rayLength,  LayerMaskHelper.EverythingBut(2, 11))){
			transform.position = hit.point;
			bullet.enabled = true;
			bullet.thing = hit.transform.gameObject.layer;
			bullet.thingName = hit.transform.name;
			Destroy(gameObject);
		}
	}
}
