/*
 * Every timerDuration seconds, it writes a random 0–2 percent to theText and shows a countdown in
 * theText2 as hours, starting from a random value.
 */
using UnityEngine;

public class RandomNumbersThing : MonoBehaviour {
	private float m_timer = 0.0f;
	public TextMesh theText;
	public TextMesh theText2;
	private float rnum = 0.0f;
	public bool isAnal = false;
	public float timerDuration = 1.0f;
	private float arriveNum = 588895f;

	// Use this for initialization
	void Start () {
		// Int overload, so the start lies in 2828282..6828281.
		arriveNum = Random.Range(2828282,6828282);
	}
	
	// Update is called once per frame
	void Update () {
		if(m_timer <= 0.0f) {
			// Int Range gives 0, 1 or 2.
			rnum = Mathf.Round(Random.Range(0, 3));

			theText.text = rnum + " %";
			arriveNum--;
			theText2.text = arriveNum + " hours";
			m_timer = timerDuration;
		}
		
		m_timer -= Time.deltaTime;
	}
}
