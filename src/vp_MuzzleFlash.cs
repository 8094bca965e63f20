/*
 * The flash at a weapon's muzzle (made by vp_FPSShooter and parented to the camera). It stays hidden until
 * Shoot shows it at full strength; then it fades by FadeSpeed each frame (at 60 frames a second) and hides
 * again when it reaches zero, so 0.075 lasts about 13 frames. It works on the renderer (its material's
 * alpha) and on the light (its intensity) of its object, whichever it has.
 */
using UnityEngine;

public class vp_MuzzleFlash : MonoBehaviour
{
	public float FadeSpeed = 0.075f;

	protected float m_Strength;
	protected Renderer m_Renderer;
	protected Light m_Light;
	protected Color m_Color;
	protected float m_Intensity;

	void Awake()
	{
		m_Renderer = GetComponent<Renderer>();
		m_Light = GetComponent<Light>();
		if (m_Renderer)
			m_Color = m_Renderer.material.color;
		if (m_Light)
			m_Intensity = m_Light.intensity;
		Apply();
	}

	public void Shoot()
	{
		m_Strength = 1.0f;
		Apply();
	}

	void Update()
	{
		if (m_Strength <= 0.0f)
			return;
		m_Strength = Mathf.Max(0.0f, m_Strength - FadeSpeed * Time.deltaTime * 60.0f);
		Apply();
	}

	void Apply()
	{
		bool show = m_Strength > 0.0f;
		if (m_Renderer)
		{
			m_Renderer.enabled = show;
			Color c = m_Color;
			c.a = m_Color.a * m_Strength;
			m_Renderer.material.color = c;
		}
		if (m_Light)
		{
			m_Light.enabled = show;
			m_Light.intensity = m_Intensity * m_Strength;
		}
	}
}
