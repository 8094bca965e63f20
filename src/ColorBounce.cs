/*
 * Flashes one material slot of this renderer between two colours while the player's fire gauge is
 * at least 1, and otherwise holds it at the end colour.
 */
using UnityEngine;

public class ColorBounce : MonoBehaviour
{
	public Color colorStart = Color.red;
	public Color colorEnd = Color.green;
	public float duration = 1.0f;
	Renderer thisRenderer;
	public int num;
	public bool doChange;
	vp_FPSPlayer player;

	void Start ()
	{
		thisRenderer = GetComponent<Renderer>();
		player = Camera.main.transform.parent.GetComponent<vp_FPSPlayer>();
	}

	void Update ()
	{
		if(player.fireGuage >= 1){
			doChange = true;
		}else{
			doChange = false;
		}

		if(doChange){
			// PingPong rises from 0 to duration and falls back, so t cycles from 0 to 1 and back;
			// with duration 1 and Time.time 1.5, t is 0.5.
			float t = Mathf.PingPong(Time.time, duration) / duration;
			thisRenderer.materials[num].color = Color.Lerp(colorStart, colorEnd, t);
		}else if(!doChange && thisRenderer.materials[num].color != colorEnd){
			thisRenderer.materials[num].color = colorEnd;
		}
				
		
	}
}
