/*
 * Each OnGUI pass draws the assigned texture at its own size, centered on screen at 80% opacity,
 * then resets GUI.color so later GUI drawing is unaffected.
 */
using UnityEngine;

public class vp_FPSCrosshair : MonoBehaviour {
	
	public Texture m_ImageCrosshair;


	void OnGUI()
	{
		if (m_ImageCrosshair != null)
		{
			GUI.color = new Color(1f, 1f, 1f, 0.8f);
			GUI.DrawTexture(new Rect((Screen.width * 0.5f) - (m_ImageCrosshair.width * 0.5f),
			                         (Screen.height * 0.5f) - (m_ImageCrosshair.height * 0.5f),
			                         m_ImageCrosshair.width, m_ImageCrosshair.height), m_ImageCrosshair);
			GUI.color = Color.white;
		}
	}
}
