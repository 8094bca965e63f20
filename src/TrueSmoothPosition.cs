/*
 * Every rate seconds, picks a random target within size of the starting local position, and Update
 * eases toward it at speed.
 */
using UnityEngine;

public class TrueSmoothPosition : MonoBehaviour {
	
	Vector3 oldPos;
	Vector3 newPos;
	
	public float size = 2.0f;
	public float rate = 1.0f;
	public float speed = 0.8f;
	
	void Start () 
	{
		oldPos = transform.localPosition;
		InvokeRepeating("RandomPos", 0.0f, rate);
	}
	
	void Update () {
		transform.localPosition = Vector3.Lerp(transform.localPosition, newPos, speed * Time.deltaTime);
	}
	
	void RandomPos()
	{
		newPos = oldPos + Random.insideUnitSphere * size;
	}
}
