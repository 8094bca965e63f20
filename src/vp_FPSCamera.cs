/*
 * The player's view (on the main camera, a child of the player root). Mouse look: "Mouse X" turns the player
 * root about the world's up axis and "Mouse Y" tilts the camera, each scaled by the camera's own
 * MouseSensitivity times the shared MouseSensitivity2 (the options' sensitivity); invert flips the tilt. The
 * tilt (pitch, the camera's local x angle, positive looking down) stays within PitchLimit either way.
 * SetAngle places the view at once: yaw on the root, pitch on the camera.
 *
 * The camera keeps the local position it woke with, lowered to CrouchHeight while the "Crouch" state is on
 * (vp_FPSController shrinks the body once the eye is below 0.8), plus the shakes:
 * - DoEarthQuake(x, y, duration, fadeOut, fadeIn): a random shake of up to x sideways and y up and down for
 *   duration seconds, growing over its first fadeIn seconds and dying over its last fadeOut seconds.
 *   A new quake replaces the one running; StopEarthQuake ends it.
 * - DoBomb(force): a jolt in a random direction that springs back.
 * - isShooting (set by vp_FPSShooter for 0.1 s after a shot): each new shot jolts the view back by ShootKick.
 * RenderingFieldOfView is the camera's field of view.
 */
using UnityEngine;

public class vp_FPSCamera : vp_Component
{
	public Vector2 MouseSensitivity = new Vector2(1.0f, 1.0f);
	public static Vector2 MouseSensitivity2 = new Vector2(5.0f, 5.0f);
	public static bool invert;
	public float PitchLimit = 80.0f;

	public float CrouchHeight = 0.75f;
	public float CrouchSpeed = 0.05f;

	public float KickStiffness = 0.1f;
	public float KickDamping = 0.25f;
	public float ShootKick = 0.005f;

	public bool isShooting;

	protected Camera m_Camera;
	protected Vector3 m_Position;
	protected float m_Height;

	protected Vector2 m_QuakeSize;
	protected float m_QuakeStart;
	protected float m_QuakeEnd;
	protected float m_QuakeFadeIn;
	protected float m_QuakeFadeOut;

	protected Vector3 m_Kick = Vector3.zero;
	protected Vector3 m_KickVelocity = Vector3.zero;
	protected bool m_WasShooting;

	public float RenderingFieldOfView
	{
		get { return m_Camera.fieldOfView; }
		set { m_Camera.fieldOfView = value; }
	}

	protected override void Awake()
	{
		base.Awake();
		m_Camera = GetComponent<Camera>();
		m_Position = transform.localPosition;
		m_Height = m_Position.y;
	}

	protected override void Update()
	{
		base.Update();

		// mouse look
		float yaw = Input.GetAxis("Mouse X") * MouseSensitivity.x * MouseSensitivity2.x;
		float tilt = Input.GetAxis("Mouse Y") * MouseSensitivity.y * MouseSensitivity2.y;
		if (invert)
			tilt = -tilt;
		transform.parent.Rotate(0.0f, yaw, 0.0f, Space.World);
		float pitch = transform.localEulerAngles.x;
		if (pitch > 180.0f)
			pitch -= 360.0f;
		pitch = Mathf.Clamp(pitch - tilt, -PitchLimit, PitchLimit);
		transform.localRotation = Quaternion.Euler(pitch, 0.0f, 0.0f);

		// eye height
		float height = StateEnabled("Crouch") ? CrouchHeight : m_Position.y;
		m_Height = Mathf.MoveTowards(m_Height, height, CrouchSpeed * m_Delta);

		// jolts
		if (isShooting && !m_WasShooting)
			m_KickVelocity += Vector3.back * ShootKick;
		m_WasShooting = isShooting;
		m_KickVelocity -= m_Kick * KickStiffness * m_Delta;
		m_KickVelocity /= 1.0f + KickDamping * m_Delta;
		m_Kick += m_KickVelocity * m_Delta;

		transform.localPosition = new Vector3(m_Position.x, m_Height, m_Position.z) + transform.localRotation * (m_Kick + Quake());
	}

	Vector3 Quake()
	{
		if (Time.time >= m_QuakeEnd)
			return Vector3.zero;
		float strength = 1.0f;
		if (m_QuakeFadeIn > 0.0f)
			strength = Mathf.Min(strength, (Time.time - m_QuakeStart) / m_QuakeFadeIn);
		if (m_QuakeFadeOut > 0.0f)
			strength = Mathf.Min(strength, (m_QuakeEnd - Time.time) / m_QuakeFadeOut);
		return new Vector3(Random.Range(-m_QuakeSize.x, m_QuakeSize.x), Random.Range(-m_QuakeSize.y, m_QuakeSize.y), 0.0f) * strength;
	}

	public void SetAngle(float yaw, float pitch)
	{
		transform.parent.rotation = Quaternion.Euler(0.0f, yaw, 0.0f);
		transform.localRotation = Quaternion.Euler(pitch, 0.0f, 0.0f);
	}

	public void DoEarthQuake(float x, float y, float duration, float fadeOut, float fadeIn)
	{
		m_QuakeSize = new Vector2(x, y);
		m_QuakeStart = Time.time;
		m_QuakeEnd = Time.time + duration;
		m_QuakeFadeOut = fadeOut;
		m_QuakeFadeIn = fadeIn;
	}

	public void StopEarthQuake()
	{
		m_QuakeEnd = 0.0f;
	}

	public void DoBomb(float force)
	{
		m_KickVelocity += Random.onUnitSphere * force;
	}
}
