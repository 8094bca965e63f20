/*
 * On Start, and again whenever U is pressed, it has a 1-in-maxValue chance of starting a coroutine
 * named after this GameObject.
 */
using UnityEngine;

public class RandomModifier : MonoBehaviour {
	public string newText;
	public int maxValue = 10;
	public int myValue = 4;

	// Use this for initialization
	void Start () {
		string myName = transform.name;
		int randomValue = Random.Range(0,maxValue);

		// An int Range excludes maxValue, so myValue must lie in 0..maxValue-1; the defaults give
		// 10%.
		if(randomValue == myValue) {
			StartCoroutine(myName);
		}
	}

	void BookText() {
		GetComponent<TextMesh>().text = newText;
	}

	void Update () {
		if(Input.GetKeyDown(KeyCode.U)) {
			Start();
		}
	}
}
