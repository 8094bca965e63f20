/*
 * Counts m_timer down by the frame time and refills it to timerDuration whenever it reaches zero,
 * so the countdown repeats.
 */
using UnityEngine;

public class Timer : MonoBehaviour 
{

	float m_timer;

	public float timerDuration = 2.0f;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	
		if (m_timer <= 0.0f)
			m_timer = timerDuration;
		m_timer -= Time.deltaTime;
	}
}
