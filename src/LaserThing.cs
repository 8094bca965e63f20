/*
 * Draws a two-point local line along this object's forward axis to whatever the raycast hits,
 * capped at dist; a sibling ShooterSpot's distance replaces dist when one is present.
 */
using UnityEngine;

public class LaserThing : MonoBehaviour {
	private LineRenderer lineRenderer;
	Vector3 lineRendererEndPoint;
	RaycastHit hit;
	public MeshRenderer cone;
	public Transform ball;
	
	float dist = 30f;
	public bool turnOff = true;
 
	void Start() {
		lineRenderer = GetComponent<LineRenderer>();
		lineRenderer.useWorldSpace = false;
		lineRenderer.SetVertexCount(2);
		if(ball){
			ball.GetComponent<Light>().enabled = false;
		}
		if(transform.parent.GetComponentInChildren<ShooterSpot>()){
			dist = transform.parent.GetComponentInChildren<ShooterSpot>().distance;
		}
	}
	
	void Update(){
		// With turnOff set, the line shows only while OptionsMenu.difficulty is 1.
		if(OptionsMenu.difficulty != 1 && turnOff){
			lineRenderer.enabled = false;
			return;
		}
		// The length updates only when the ray hits and the cone shows: with dist 30, a hit at 12
		// ends at (0,0,12) and a hit at 50 ends at 30.
		Physics.Raycast(transform.position, transform.forward, out hit, 300f, LayerMaskHelper.OnlyIncluding(0, 9, 29, 15, 11));
		if(hit.collider && cone.enabled){
			lineRenderer.enabled = true;
			if(hit.distance < dist){
				lineRenderer.SetPosition(1, new Vector3(0, 0, hit.distance));
			} else {
				lineRenderer.SetPosition(1, new Vector3(0, 0, dist));
			}
		}
		// With turnOff set, a hidden cone or an Options.difficulty of 2 hides the line again.
		if(turnOff){
			if(cone.enabled == false || Options.difficulty == 2){
				lineRenderer.enabled = false;
			}
		}
	}
}
