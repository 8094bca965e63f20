/*
 * Destroys `mainBody` (this object by default) once it is off-screen for every camera, at least 30
 * seconds have passed since Start, and the player is more than 50 units away (2500 squared).
 * Visibility comes from Unity's renderer visibility callbacks.
 */
using System;
using System.Collections;
using UnityEngine;
public class DistanceDestruct : MonoBehaviour
{
	private Transform other;
	private float dist;
	private Transform thisTransform;
	private float hDiff;
	public float timerDuration = 2f;
	private float m_timer;
	private bool isVisible = true;
	public GameObject mainBody;
	private float delay = 30f;
	private bool goAhead;
	private IEnumerator Start()
	{
		GameObject playerObject = Camera.main.transform.parent.gameObject;
		if (playerObject == null)
		{
			MonoBehaviour.print("nothing");
			UnityEngine.Object.Destroy(this);
		}
		else
		{
			this.other = playerObject.transform;
		}
		if (!this.mainBody)
		{
			this.mainBody = base.gameObject;
		}
		this.thisTransform = base.transform;
		yield return new WaitForSeconds(this.delay);
		this.goAhead = true;
		yield break;
	}
	private void Update()
	{
		// Distance is refreshed only when the timer runs out, so the check below may use a value
		// up to timerDuration seconds old.
		if (this.m_timer <= 0f)
		{
			this.dist = (this.other.position - this.thisTransform.position).sqrMagnitude;
			this.m_timer = this.timerDuration;
		}
		this.m_timer -= Time.deltaTime;
		if (!this.isVisible && this.dist > 2500f && this.goAhead)
		{
			UnityEngine.Object.Destroy(this.mainBody);
		}
	}
	private void OnBecameInvisible()
	{
		this.isVisible = false;
	}
	private void OnBecameVisible()
	{
		this.isVisible = true;
	}
}
