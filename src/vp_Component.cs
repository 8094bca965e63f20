/*
 * Base of the player's parts (vp_FPSPlayer, vp_FPSController, vp_FPSCamera, vp_FPSWeapon, vp_FPSShooter).
 * Update keeps m_Delta, the frame-scaled delta (1 at 60 frames a second), which the motors and springs
 * multiply by; subclasses read it right after base.Update(). States are named on/off flags ("Zoom", "Run",
 * "Crouch" ...) that vp_FPSPlayer switches on all the parts at once and each part reads with StateEnabled.
 * Refresh re-applies a part's inspector settings.
 */
using System.Collections.Generic;
using UnityEngine;

public class vp_Component : MonoBehaviour
{
	protected float m_Delta = 1.0f;
	protected List<string> m_States = new List<string>();

	protected virtual void Awake()
	{
	}

	protected virtual void Start()
	{
	}

	protected virtual void Update()
	{
		m_Delta = Time.deltaTime * 60.0f;
	}

	public virtual void Refresh()
	{
	}

	public virtual void SetState(string state, bool on)
	{
		if (on && !m_States.Contains(state))
			m_States.Add(state);
		else if (!on)
			m_States.Remove(state);
	}

	public virtual void ResetState()
	{
		m_States.Clear();
	}

	public bool StateEnabled(string state)
	{
		return m_States.Contains(state);
	}
}
