/*
 * Drives a first-person CharacterController each frame. Input flags set through MoveForward,
 * MoveBack, MoveLeft and MoveRight, plus the public up and down flags, are turned into motor
 * throttle in UpdateMoves. Update then damps throttle and external force, applies scaled gravity,
 * moves the controller and feeds blocked motion back into those forces. Landing records a fall
 * impact, and Compact halves the capsule. Collisions, matched by object name, drive damage, vent
 * lighting and reverb, engine sound, a kill plane, capsule radius and pushing rigidbodies.
 */
using UnityEngine;

[RequireComponent (typeof(CharacterController))]
public class vp_FPSController : vp_Component
{
	protected CharacterController m_Controller; //控制組件
	
	protected bool m_MoveForward;
	protected bool m_MoveLeft;
	protected bool m_MoveRight;
	protected bool m_MoveBack;
	public bool m_MoveUp;
	public bool m_MoveDown;
	
	public float MotorAcceleration = 0.5f;  //玩家移動速度
	public float MotorDamping = 0.1f;  
	public float MotorJumpForce = 0.25f;	//玩家跳躍力
	public float MotorAirSpeed = 0.7f;		//玩家空中速度
	public float MotorSlopeSpeedUp = 1.0f;
	public float MotorSlopeSpeedDown = 1.0f;
	protected float m_MoveFactor = 1.0f;
	protected Vector3 m_MotorThrottle = Vector3.zero;
	
	public float PhysicsForceDamping = 0.05f;
	public float PhysicsWallBounce = 0.0f;	//牆壁的抵抗力
	public float PhysicsPushForce = 5.0f;	//玩家對物體的推動力
	public float PhysicsGravityModifier = 0.2f;	//重力由此決定
	protected Vector3 m_ExternalForce = Vector3.zero;
	protected float m_FallSpeed;
	protected float m_LastFallSpeed;
	protected float m_HighestFallSpeed;
	protected float m_FallImpact;
	protected bool m_WasGroundedLastFrame = true;

	protected bool m_Compact;
	protected float m_NormalHeight;
	protected Vector3 m_NormalCenter = Vector3.zero;
	
	private Light[] mainlights;		//玩家身上的手電筒
	
	private GameObject mediaLight;	//玩家身上的補光
	
	private vp_FPSPlayer playerr;	//玩家 
	
	private Life myLife;		//玩家生命

	public float motorAdd;		//更多速度
	
	private RaycastHit hit;		//射線
	
	public float slow = 1f;		//減速
	
	public bool floating;		//飄浮
	
	public AudioReverbZone reverbZone;	//聲音擾亂區域

	private bool areOff = true;			//判定燈光是否關閉

	private float stime = 0.5f;			//時間

	private AudioSource playerVentSound;	//通風系統聲音
	
	/// <summary>
	/// Nonzero only on the frame the controller lands, holding the peak fall speed as a positive
	/// number; it is reset each Update that gets past the time-scale check.
	/// </summary>
	public float FallImpact
	{
		get { return m_FallImpact; }
	}
	
	public Vector3 Velocity
	{
		get { return m_Controller.velocity; }
	}
	
	public CharacterController CharacterController
	{
		get { return m_Controller; }
	}
	
	/// <summary>
	/// Only a request flag: Update applies the half-height capsule once the main camera's local y
	/// is below 0.8, and restores full height at once when the flag is cleared.
	/// </summary>
	public bool Compact //該功能:角色變小
	{
		get
		{
			return m_Compact;
		}
		set
		{
			m_Compact = value;
		}
	}

	/// <summary>
	/// Caches the normal capsule height and a center at half that height, so Compact can halve
	/// both. Lights, reverb zone and vent audio are all looked up through the vp_FPSPlayer
	/// component, so it must be present.
	/// </summary>
	protected void Awake()
	{
		
		base.Awake();
		playerr = GetComponent<vp_FPSPlayer> ();
		m_Controller = gameObject.GetComponent<CharacterController>();
		m_NormalHeight = CharacterController.height;
		m_NormalCenter = new Vector3(0, m_NormalHeight * 0.5f, 0);
		mainlights = playerr.lights.GetComponentsInChildren<Light>(true);
		mediaLight = playerr.lights2;
		reverbZone = Camera.main.GetComponentInChildren<AudioReverbZone> ();
		playerVentSound = playerr.ventSound.GetComponent<AudioSource> ();
		myLife = GetComponent<Life> ();
	}
	
	protected void Update()
	{
		// Any time scale other than 1 skips the whole frame, so the damage timer, forces and sound
		// fades all freeze.
		if (Time.timeScale != 1f) {
			return;}
		// stime is the cooldown for fan and field damage in OnControllerColliderHit, which needs
		// it to reach 0.5 seconds.
		stime += 1f * Time.deltaTime;

		// NaN components are reset to zero so one bad frame does not spread into every later
		// movement.
		if (float.IsNaN (m_MotorThrottle.x)) {
			m_MotorThrottle.x = 0;	}
		if (float.IsNaN (m_MotorThrottle.y)) {
			m_MotorThrottle.y = 0;	}
		if (float.IsNaN (m_MotorThrottle.z)) {
			m_MotorThrottle.z = 0;	}
		if (float.IsNaN (m_ExternalForce.x)) {
			m_ExternalForce.x = 0;	}
		if (float.IsNaN (m_ExternalForce.y)) {
			m_ExternalForce.y = 0;	}
		if (float.IsNaN (m_ExternalForce.z)) {
			m_ExternalForce.z = 0;	}

		// Vent audio fades in at 2 per second while the reverb zone is on, and fades out at 1 per
		// second otherwise; the source is disabled once it reaches silence.
		if (reverbZone.enabled) {
			playerVentSound.enabled = true;
			playerVentSound.volume += 2 * Time.deltaTime;
		} else {
			playerVentSound.volume -= 1 * Time.deltaTime;
			if (playerVentSound.volume <= 0) {
				playerVentSound.enabled = false;	}
		}

		
		base.Update();
		
		UpdateMoves();
		//尋找角色可以移動的方向
		Vector3 movement = Vector3.zero;
		
		// Damping divides by 1 + MotorDamping * m_Delta, so with 0.1 and m_Delta of 1 each frame
		// keeps 1/1.1, about 91%. Upward throttle is damped but negative y is left alone, and
		// values under 0.0001 snap to zero.
		float m_Derate = 1 + MotorDamping * m_Delta;
		m_MotorThrottle.x /= m_Derate;
		m_MotorThrottle.y = m_MotorThrottle.y > 0 ? m_MotorThrottle.y / m_Derate : m_MotorThrottle.y;
		m_MotorThrottle.z /= m_Derate;
		if (Mathf.Abs(m_MotorThrottle.x) < 0.0001f)
			m_MotorThrottle.x = 0;
		if (Mathf.Abs(m_MotorThrottle.y) < 0.0001f)
			m_MotorThrottle.y = 0;
		if (Mathf.Abs(m_MotorThrottle.z) < 0.0001f)
			m_MotorThrottle.z = 0;
		
		float pushForceDerate = 1 + PhysicsForceDamping * m_Delta;
		m_ExternalForce /= pushForceDerate;
		// While grounded and not rising, fall speed is held at one gravity step so the controller
		// keeps pressing into the ground; in the air it accumulates. With gravity y of -9.81 and
		// modifier 0.2 the step is about -0.0039.
		if (m_Controller.isGrounded && m_FallSpeed <= 0)
			m_FallSpeed = Physics.gravity.y * (PhysicsGravityModifier* 0.002f);
		else
			m_FallSpeed += Physics.gravity.y * (PhysicsGravityModifier* 0.002f) * m_Delta;
		// m_HighestFallSpeed follows the fall speed while it keeps decreasing. On the first
		// grounded frame after being airborne it becomes FallImpact, so -0.2 gives 0.2.
		m_FallImpact = 0;
		if (m_FallSpeed < m_LastFallSpeed)
			m_HighestFallSpeed = m_FallSpeed;
		if (m_Controller.isGrounded && !m_WasGroundedLastFrame)
		{
			m_FallImpact = -m_HighestFallSpeed;
			m_HighestFallSpeed = 0;
		}
		m_WasGroundedLastFrame = m_Controller.isGrounded;
		m_LastFallSpeed = m_FallSpeed;
		
		movement += m_ExternalForce * m_Delta;
		movement += m_MotorThrottle * m_Delta;
		movement.y += m_FallSpeed * m_Delta;


		
		// When grounded and not jumping, the move is pushed down by at least stepOffset or the
		// horizontal distance, which keeps the controller on downward slopes and steps. If that
		// drop leaves it ungrounded right after being grounded, the push is undone.
		float extraStepHeight = 0;
		if (m_Controller.isGrounded && m_MotorThrottle.y <= 0.001f)
		{
			extraStepHeight = Mathf.Max(m_Controller.stepOffset, new Vector3(movement.x, 0, movement.z).magnitude);
			movement -= extraStepHeight * Vector3.up;
		}
		
		// Intended positions are taken before Move, so comparing them with the real position
		// afterwards shows how much motion collisions blocked.
		Vector3 prevHorisontalPosition = Vector3.Scale(transform.localPosition + movement, new Vector3(1, 0, 1));
		float prevVerticalPosition = transform.localPosition.y + movement.y;

		movement.x = double.IsNaN (movement.x) ? 0 : movement.x;
		movement.y = double.IsNaN (movement.y) ? 0 : movement.y;
		movement.z = double.IsNaN (movement.z) ? 0 : movement.z;
		m_Controller.Move(movement);
		if (extraStepHeight != 0 && !m_Controller.isGrounded && m_WasGroundedLastFrame)
			m_Controller.Move(extraStepHeight * Vector3.up);
		
		Vector3 currHorisontalPosition = Vector3.Scale(transform.localPosition, new Vector3(1, 0, 1));
		float currVerticalPosition = transform.localPosition.y;

		if (prevHorisontalPosition != currHorisontalPosition)
			AbsorbHorisontalForce(currHorisontalPosition - prevHorisontalPosition);
		// Vertical blocking is absorbed only when the controller ended below its target while some
		// upward force existed, as when hitting a ceiling.
		if (prevVerticalPosition > currVerticalPosition)
		{
			if (m_ExternalForce.y > 0 || m_MotorThrottle.y > 0)
				AbsorbUpForce(currVerticalPosition - prevVerticalPosition);
		}
		
		if (m_Compact)
        {
			if (CharacterController.height != m_NormalHeight * 0.5f) {
				if(Camera.main.transform.localPosition.y < 0.8f)
				{
					CharacterController.height = m_NormalHeight * 0.5f;
					CharacterController.center = m_NormalCenter * 0.5f;
				}
			}
        }
		else
		{
			if (CharacterController.height != m_NormalHeight)
			{
				CharacterController.height = m_NormalHeight;
				CharacterController.center = m_NormalCenter;
			}
		}
	}
	
	protected void UpdateMoves()
	{

		// Diagonal input is scaled by 1/√2 so combined forward and sideways acceleration matches a
		// single direction.
		if ((m_MoveForward && m_MoveLeft) ||
		    (m_MoveForward && m_MoveRight) ||
		    (m_MoveBack && m_MoveLeft) ||
		    (m_MoveBack && m_MoveRight))
			m_MoveFactor = 0.70710677f;
		else
			m_MoveFactor = 1.0f;
		if (m_Controller.isGrounded)//判定玩家是否在地面(true)
			m_MoveFactor *= GetSlopeMultiplier();//爬坡因數
		else
			m_MoveFactor *= MotorAirSpeed;
		m_MoveFactor *= m_Delta;
		
		// motorAdd is overwritten every frame from the static InterAction.motorAdd, so a value set
		// on this component does not last. Each direction adds (MotorAcceleration * 0.1 / slow +
		// motorAdd) * m_MoveFactor; with 0.5, slow 1 and motorAdd 0 that is 0.05 times the factor.
		motorAdd = InterAction.motorAdd;

		if (m_MoveForward)
			m_MotorThrottle += transform.TransformDirection(Vector3.forward * 
		                                                (MotorAcceleration * ((0.1f/slow)) + motorAdd) * m_MoveFactor);
		if (m_MoveBack)
			m_MotorThrottle += transform.TransformDirection(Vector3.back * 
		                                                (MotorAcceleration * ((0.1f/slow)) + motorAdd) * m_MoveFactor);
		if (m_MoveLeft)
			m_MotorThrottle += transform.TransformDirection(Vector3.left * 
		                                                (MotorAcceleration * ((0.1f/slow)) + motorAdd) * m_MoveFactor);
		if (m_MoveRight)
			m_MotorThrottle += transform.TransformDirection(Vector3.right * 
		                                                (MotorAcceleration * ((0.1f/slow)) + motorAdd) * m_MoveFactor);
		// Up and down use their own scales without motorAdd, and their flags are not cleared
		// below, so they stay active until other code sets them false.
		if (m_MoveUp)
			m_MotorThrottle += transform.TransformDirection(Vector3.up * 
		                                                (MotorAcceleration * 0.08f / slow) * m_MoveFactor);
		if (m_MoveDown)
			m_MotorThrottle += transform.TransformDirection(Vector3.down * 
		                                                (MotorAcceleration / 5.5f / slow) * m_MoveFactor);
		m_MoveForward = false;
		m_MoveLeft = false;
		m_MoveRight = false;
		m_MoveBack = false;
	}
	
	/// <summary>
	/// Uses the vertical part of the velocity direction: level motion gives 1, moving up lowers the
	/// value and moving down raises it. A y of -0.5 gives about 1.354; with MotorSlopeSpeedDown at
	/// 1 that becomes 1/1.354 * 1.2, about 0.886, otherwise it is multiplied by that setting.
	/// Results within 0.01 of 1 snap to exactly 1.
	/// </summary>
	protected float GetSlopeMultiplier()
	{
		float val = 1.0f - Velocity.normalized.y / Mathf.Sqrt(2);
		
		if (Mathf.Abs(1 - val) < 0.01f)
			val = 1.0f;
		else
		{
			if (val > 1)
			{
				if (MotorSlopeSpeedDown == 1)
				{
					val = 1 / val;
					val *= 1.2f;
				}
				else
					val *= MotorSlopeSpeedDown;
			}
			else
			{
				if (MotorSlopeSpeedUp == 1)
					val *= 1.2f;
				else
					val *= MotorSlopeSpeedUp;
			}
		}
		return val;
	}
	
	/// <summary>
	/// External force is decayed by PhysicsForceDamping each frame, separately from motor throttle,
	/// which uses MotorDamping.
	/// </summary>
	public void AddForce(Vector3 force)
	{
		m_ExternalForce += force;
	}
	
	public void AddForce(float x, float y, float z)
	{
		AddForce(new Vector3(x, y, z));
	}
	
	/// <summary>
	/// Adds MotorJumpForce to upward throttle only when grounded; that throttle then decays through
	/// damping while gravity builds fall speed.
	/// </summary>
	public bool Jump()
	{
		if (!m_Controller.isGrounded)
			return false;
		m_MotorThrottle += new Vector3(0, MotorJumpForce, 0);
		return true;
	}

	//關閉和打開手電筒
	void TurnGunLights (bool go)
	{
		// Off hides layer 31 from every flashlight's culling mask and disables the fill light.
		// areOff records the state so collisions toggle only on a change.
		if (!go) {
						for (int i = 0; i < mainlights.Length; i++) {
								mainlights [i].cullingMask = LayerMaskHelper.EverythingBut (31);
						}
						mediaLight.SetActive (false);
						areOff = true;
				} else {
						for (int i = 0; i < mainlights.Length; i++) {
								mainlights [i].cullingMask = LayerMaskHelper.EverythingBut ();
						}
						mediaLight.SetActive (true);
						areOff = false;
				}
	}
	
//工作方式function -> 當碰到可以碰撞或碰觸的物體時 (必須附有collider) -> 當正在移動的物體碰撞到CD判定，觸發，然後action
	protected void OnControllerColliderHit(ControllerColliderHit hit)
	{
		// Reactions are chosen by the hit transform's name, and several can run on one contact.
		string hitName = hit.transform.name;

		if(hitName.CompareTo("FanModel") == 0 || hitName.CompareTo("Field") == 0 )
		{
			// Fan and field contact costs one life at most once per 0.5 seconds, and not while
			// Life has dontHit set or its blur is enabled.
			if(stime >= 0.5f)
			{
				stime = 0;
				if(!myLife.dontHit && !myLife.blur.enabled)
				{
					myLife.lives--;
					myLife.Hit(180,false);	
					if(myLife.dead)
					{
						SteamManager.SetCheevo("cheev_wasted");
					}
				}
			}
		}

		// While lights are off, contact with any object not named Vent turns them back on and
		// disables the reverb zone.
		if(hitName.CompareTo("Vent") == 0)
		{
			if (!areOff) {
				VentTrigger.isInVent = true;
				TurnGunLights(false);
				reverbZone.enabled = true;
			}
		}
		 else { 
				if(areOff)
				{
					VentTrigger.isInVent = false;
					TurnGunLights (true);
					reverbZone.enabled = false;
				}
			}

		if(hitName.CompareTo("EngineFloor") == 0 && playerr.engineSounds.volume <= 0 )
		{
			playerr.engineSounds.transform.parent.SendMessage ("TurnOn");
		}
		
		// Unless dontHit is set, lives drop to zero and Hit is called four times with different
		// values.
		if(hitName.CompareTo("KillPlane") == 0)
		{
			if(!myLife.dontHit)
			{
				print ("fell to death");
				SaveGame.saveG.fellDown = true;
				myLife.lives = 0f;
				myLife.Hit(0,true);	
				myLife.Hit(180,true);	
				myLife.Hit(90,true);	
				myLife.Hit(-90,true);	
			}
		}
		// Radius drops to 0.3 on LockerT, and goes back to 0.5 on any other contact unless
		// floating is set.
		if(hitName.CompareTo("LockerT") == 0)
		{
			m_Controller.radius = 0.3f;
		}else if(!floating)
		{
			m_Controller.radius = 0.5f;
		}

			// Only non-kinematic rigidbodies not hit from above are pushed. Velocity is replaced
			// with PhysicsPushForce / mass * 1.25 along the flattened move direction, so 5 and a
			// mass of 2 give 3.125.
			Rigidbody body = hit.collider.attachedRigidbody;
			if (body == null || body.isKinematic)
				return;
			if (hit.moveDirection.y < -0.3f)
				return;
			float pushForce = PhysicsPushForce / body.mass;
			Vector3 pushDirection = new Vector3(hit.moveDirection.x, 0, hit.moveDirection.z);
			body.velocity = pushDirection * pushForce * 1.25f;

			// Reached only after a body was pushed, since the earlier returns skip it.
			playerr.ReenableWeaponStatesIn (.5f);
	}
	
	/// <summary>
	/// Splits blocked horizontal motion between external force and throttle in proportion to their
	/// squared horizontal sizes, dividing by m_Delta to turn distance back into force. With
	/// external 0, all of it goes into throttle, cancelling the push into the wall;
	/// PhysicsWallBounce above 0 overshoots into a bounce.
	/// </summary>
	protected void AbsorbHorisontalForce(Vector3 impact)
	{
		impact *= 1 + PhysicsWallBounce;
		
		float externalSqr = Vector3.Scale(m_ExternalForce, new Vector3(1, 0, 1)).sqrMagnitude;
		float motorSqr = Vector3.Scale(m_MotorThrottle, new Vector3(1, 0, 1)).sqrMagnitude;
		float totalSqr = externalSqr + motorSqr;
		externalSqr /= totalSqr;
		motorSqr /= totalSqr;
		
		m_ExternalForce.x += impact.x * externalSqr / m_Delta;
		m_ExternalForce.z += impact.z * externalSqr / m_Delta;
		m_MotorThrottle.x += impact.x * motorSqr / m_Delta;
		m_MotorThrottle.z += impact.z * motorSqr / m_Delta;
	}
	
	/// <summary>
	/// Same sharing for vertical motion, weighted by the raw y values, so a ceiling hit removes the
	/// upward motion that could not be carried out.
	/// </summary>
	protected void AbsorbUpForce(float impact)
	{
		float externalY = m_ExternalForce.y;
		float motorY = m_MotorThrottle.y;

		float totalY = externalY + motorY;
		
		externalY /= totalY;
		motorY /= totalY;
		m_ExternalForce.y += impact * externalY / m_Delta;
		m_MotorThrottle.y += impact * motorY / m_Delta;
	}
	
	public void MoveForward()
	{
		m_MoveForward = true;
	}
	
	public void MoveBack()
	{
		m_MoveBack = true;
	}
	
	public void MoveLeft()
	{
		m_MoveLeft = true;
	}
	
	public void MoveRight()
	{
		m_MoveRight = true;
	}
	
	/// <summary>
	/// Moves the transform directly, without collision checks and without clearing throttle or
	/// forces.
	/// </summary>
	public void SetPosition(Vector3 position)
	{
		transform.position = position;
	}
	
	/// <summary>
	/// MoveUp and MoveDown are left as they are; everything else that drives motion is cleared.
	/// </summary>
	public void Stop()
	{
		m_Controller.Move(Vector3.zero);
		m_MotorThrottle = Vector3.zero;
		m_ExternalForce = Vector3.zero;
		m_MoveForward = false;
		m_MoveLeft = false;
		m_MoveRight = false;
		m_MoveBack = false;
		m_FallSpeed = 0;
	}
}
