/*
 * Flies forward at five units per second. While it is on screen and a player is assigned, it fires
 * a volley every 1.5 seconds. It removes itself once it has no renderer.
 */
using UnityEngine;

public class cInputDemoBoss : MonoBehaviour {
	
	public GameObject bulletPrefab;
	
	public Renderer renderedMesh;
	
	public Transform playerTransform;
	
	float bulletTimer;

	// Use this for initialization
	void Start () {
		if (GetComponent<Renderer>())
		renderedMesh = GetComponent<Renderer>();
	}
	
	// Update is called once per frame
	void Update () {
		
		if (!renderedMesh)
		{
		Destroy (gameObject);
		return;
		}
		
		transform.Translate(Vector3.forward * 5 * Time.deltaTime);
		
		if (playerTransform && renderedMesh.isVisible)
		{
		// bulletTimer starts at zero, so the first volley comes once Time.time passes 1.5.
		if (Time.time > bulletTimer + 1.5f)
		{
		GameObject bullet = (GameObject) Instantiate(bulletPrefab, transform.position, Quaternion.identity);
		bullet.transform.LookAt(playerTransform);
		bullet.tag = "Enemy";
		
		// The second and third shots aim at points ten units to the player's left and right along
		// world x, which spreads the volley.
		bullet = (GameObject) Instantiate(bulletPrefab, transform.position, Quaternion.identity);
		Vector3 pos = new Vector3(playerTransform.position.x-10.0f, playerTransform.position.y, playerTransform.position.z);
		bullet.transform.LookAt(pos);
		bullet.tag = "Enemy";
		
		bullet = (GameObject) Instantiate(bulletPrefab, transform.position, Quaternion.identity);
		pos = new Vector3(playerTransform.position.x+10.0f, playerTransform.position.y, playerTransform.position.z);
		bullet.transform.LookAt(pos);
		bullet.tag = "Enemy";
		
		// The timer resets only after a volley, so the 1.5-second gap counts from the last shot
		// fired.
		bulletTimer = Time.time;
		}
		}
			
	}
}
