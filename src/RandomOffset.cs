/*
 * Jitters a noise texture's offset every frame. Start tints the shared noiseMat grey or black;
 * black wins if both flags are set.
 */
using UnityEngine;

public class RandomOffset : MonoBehaviour {
	public Material noiseMat;
	public bool turnBlack = false;
	public bool turnGray = true;
	// Use this for initialization
	void Start () {
		if(turnGray) {
			noiseMat.color = Color.gray;
		}
		
		if(turnBlack) {
			noiseMat.color = Color.black;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Paused or slowed time freezes the noise.
		if(Time.timeScale == 1.0f) {
			if(turnGray) {
				noiseMat.mainTextureOffset = new Vector2(Random.value, Random.value);
			}
			else {
				// materials[0] is this renderer's own instance, so noiseMat is untouched here.
				GetComponent<Renderer>().materials[0].mainTextureOffset = new Vector2(Random.value, Random.value);
			}
		}
	}
}
