/*
 * The weapon model (a child of the weapon camera, beside its vp_FPSShooter). Two springs, one for position
 * and one for rotation, offset the model from the pose it had on waking and pull it back to rest. AddForce2
 * kicks both springs (the recoil of a shot). ResetSprings prepares them for a new kick: the reset values
 * (0..1) take that share of the present offset and speed away at once, and the pause values (0..1) weaken
 * the pull by that share, which comes back as the spring damps, so the kick reaches its full reach first.
 * While the component is disabled (pause, reading) the model stays where it is.
 */
using UnityEngine;

public class vp_FPSWeapon : vp_Component
{
	public float PositionSpringStiffness = 0.1f;
	public float PositionSpringDamping = 0.5f;
	public float RotationSpringStiffness = 0.1f;
	public float RotationSpringDamping = 0.5f;

	protected Vector3 m_RestPosition;
	protected Quaternion m_RestRotation;
	protected Vector3 m_PositionOffset = Vector3.zero;
	protected Vector3 m_PositionVelocity = Vector3.zero;
	protected Vector3 m_RotationOffset = Vector3.zero;
	protected Vector3 m_RotationVelocity = Vector3.zero;
	protected float m_PositionPause;
	protected float m_RotationPause;

	protected override void Awake()
	{
		base.Awake();
		m_RestPosition = transform.localPosition;
		m_RestRotation = transform.localRotation;
	}

	protected override void Update()
	{
		base.Update();

		UpdateSpring(ref m_PositionOffset, ref m_PositionVelocity, ref m_PositionPause, PositionSpringStiffness, PositionSpringDamping);
		UpdateSpring(ref m_RotationOffset, ref m_RotationVelocity, ref m_RotationPause, RotationSpringStiffness, RotationSpringDamping);

		transform.localPosition = m_RestPosition + m_PositionOffset;
		transform.localRotation = m_RestRotation * Quaternion.Euler(m_RotationOffset);
	}

	void UpdateSpring(ref Vector3 offset, ref Vector3 velocity, ref float pause, float stiffness, float damping)
	{
		velocity -= offset * stiffness * (1.0f - pause) * m_Delta;
		velocity /= 1.0f + damping * m_Delta;
		offset += velocity * m_Delta;
		pause /= 1.0f + damping * m_Delta;
		if (velocity.sqrMagnitude < 1e-12f && offset.sqrMagnitude < 1e-12f)
		{
			velocity = Vector3.zero;
			offset = Vector3.zero;
		}
	}

	public void ResetSprings(float positionReset, float rotationReset, float positionPause, float rotationPause)
	{
		m_PositionOffset *= 1.0f - positionReset;
		m_PositionVelocity *= 1.0f - positionReset;
		m_RotationOffset *= 1.0f - rotationReset;
		m_RotationVelocity *= 1.0f - rotationReset;
		m_PositionPause = positionPause;
		m_RotationPause = rotationPause;
	}

	public void AddForce2(Vector3 positionForce, Vector3 rotationForce)
	{
		m_PositionVelocity += positionForce;
		m_RotationVelocity += rotationForce;
	}
}
