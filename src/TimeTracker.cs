/*
 * Shows the current UTC time on a TextMesh, refreshed once per second through InvokeRepeating.
 */
using UnityEngine;

public class TimeTracker : MonoBehaviour {

	float m_timer;
	public float timerDuration = 2.0f; 
	public string convStr = "hh:mm:ss";
	string currentTime;
	TextMesh textMesh;

	void Start () {
		textMesh = GetComponent<TextMesh>();
		InvokeRepeating("FakeUpdate", 0f, 1.0f);
	}

	void FakeUpdate () {
		// With the default format, "hh" gives a 12-hour clock with no AM/PM marker.
		currentTime = System.DateTime.UtcNow.ToString(convStr);
		textMesh.text = currentTime;
	}
}
