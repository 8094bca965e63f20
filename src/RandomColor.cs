/*
 * At Start, gives the material at index a colour picked at random from three fixed ones; the int
 * Range(0,3) yields 0, 1 or 2.
 */
using UnityEngine;

public class RandomColor : MonoBehaviour {
	public int index;
	private Color32[] randomColors;

	// Use this for initialization
	void Start () {
		randomColors = new Color32[3];
		randomColors[0] = new Color32(68,69,99,255);
		randomColors[1] = new Color32(88,83,14,255);
		randomColors[2] = new Color32(114,42,42,255);
		int randomCol = Random.Range(0,3);
		Color32 col = randomColors[randomCol];

		// Renderer.materials returns per-renderer instances, so other objects keep their colour.
		GetComponent<Renderer>().materials[index].color = (Color)col;
	}
}
