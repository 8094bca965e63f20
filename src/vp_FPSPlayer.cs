/*
 * The player's hands and feet (on the player root, beside vp_FPSController). Each frame it reads the input
 * through cInput and drives the parts of the player:
 * - Move Forward/Back/Left/Right: the controller walks while the key is held (it wants the call every frame).
 *   Jump jumps. No move is read while the arcade cabinet is played (its keys move the cabinet's man).
 *   Run (pressed, until let go) sets isRunning and the "Run" state: the controller's motor runs
 *   RunMultiplier times faster unless crouching. Crouch switches isCrouching and the "Crouch" state, as a
 *   toggle or while held (OptionsMenu.toggleCrouch 1 or 0); the controller is made compact while the state
 *   is on. Zoom (or the left trigger) holds the "Zoom" state. States are set on all the player's
 *   vp_Components; ReenableWeaponStatesIn clears the weapons' states and gives them back after a delay.
 * - Weapons are the vp_FPSWeapon children of weaponCamera, numbered from 1 in the order of their names
 *   ("1...", "2Shotgun" ...). Only the current one is active, or the first while none has been chosen
 *   (CurrentWeaponID 0), so CurrentWeapon and CurrentShooter always answer. dontFire means the gun is put
 *   away: the weapon camera is off and nothing fires. TurnOnGun takes it out (when none was chosen, the
 *   loaded game's weapon if it is held, else the first gun held) or puts it away, and tells the crosshair
 *   (EnableMe/DisableMe). SetWeapon while the gun is out switches guns: isSwitching holds for SwitchTime.
 * - Firing: a press of Shoot fires the current shooter once (Fire); holding on after that frame fills
 *   fireGuage from 0 to 1 in ChargeTime seconds, and letting go of a full gauge fires the charged shot
 *   (Fire2). Reload refills the magazine. The right trigger counts as Shoot: isup climbs to 1 on the frame after it is pulled (a press)
 *   and falls to -2 when let go, as the arcade reads it. Nothing fires or charges while the gun is away or
 *   switching, while haltFire (seconds) runs down, while turnOff is set (floating in a lift), while holding
 *   the ball, while the inventory is open, or while the view rests on a terminal (looking) or on the arcade
 *   cabinet (looking2).
 * lights, lights2, ventSound and engineSounds are the player's lights and sounds that vp_FPSController
 * switches.
 */
using UnityEngine;

public class vp_FPSPlayer : vp_Component
{
	public static bool looking;
	public static bool looking2;

	public GameObject weaponCamera;
	public GameObject crosshair;
	public GameObject lights;
	public GameObject lights2;
	public GameObject ventSound;
	public AudioSource engineSounds;

	public bool hasGun;
	public bool hasGun2;
	public bool hasGun3;
	public bool dontFire = true;
	public bool turnOff;
	public bool ball;
	public bool isRunning;
	public bool isCrouching;
	public bool isSwitching;
	public int isup;
	public float fireGuage;
	public float haltFire;

	public float ChargeTime = 1.0f;
	public float RunMultiplier = 1.75f;
	public float SwitchTime = 0.3f;
	public Vector3 DrawForce = new Vector3(0.0f, -0.05f, 0.0f);

	protected vp_FPSController m_Controller;
	protected vp_FPSWeapon[] m_Weapons;
	protected vp_Component[] m_Parts;
	protected int m_CurrentWeaponID;
	protected float m_WalkAcceleration;
	protected float m_SwitchEnd;
	protected bool m_Charging;
	protected bool m_Zooming;
	protected bool m_WeaponStatesOff;
	protected float m_WeaponStatesTime;
	protected Inventory m_Inventory;
	protected Arcade m_Arcade;

	public int CurrentWeaponID
	{
		get { return m_CurrentWeaponID; }
	}

	public vp_FPSWeapon CurrentWeapon
	{
		get { return m_Weapons[Mathf.Max(0, m_CurrentWeaponID - 1)]; }
	}

	public vp_FPSShooter CurrentShooter
	{
		get { return CurrentWeapon.GetComponent<vp_FPSShooter>(); }
	}

	protected override void Awake()
	{
		base.Awake();
		m_Controller = GetComponent<vp_FPSController>();
		m_Parts = GetComponentsInChildren<vp_Component>(true);
		m_Weapons = weaponCamera.GetComponentsInChildren<vp_FPSWeapon>(true);
		System.Array.Sort(m_Weapons, (a, b) => string.CompareOrdinal(a.name, b.name));
	}

	protected override void Start()
	{
		base.Start();
		// the weapons woke with the scene; only the current one stays out
		ShowCurrentWeapon();
		m_WalkAcceleration = m_Controller.MotorAcceleration;
		m_Inventory = FindObjectOfType<Inventory>();
		m_Arcade = FindObjectOfType<Arcade>();
		weaponCamera.GetComponent<Camera>().enabled = !dontFire;
	}

	protected override void Update()
	{
		if (Time.timeScale != 1f)
			return;
		base.Update();

		if (haltFire > 0.0f)
			haltFire -= Time.deltaTime;
		if (isSwitching && Time.time >= m_SwitchEnd)
			isSwitching = false;
		if (m_WeaponStatesOff && Time.time >= m_WeaponStatesTime)
		{
			m_WeaponStatesOff = false;
			foreach (string state in m_States)
				SetWeaponState(state, true);
		}

		if (!m_Arcade.isPlaying)
			UpdateMoves();
		UpdateStates();
		UpdateFiring();

		m_Controller.Compact = StateEnabled("Crouch");
		m_Controller.MotorAcceleration = m_WalkAcceleration * (isRunning && !StateEnabled("Crouch") ? RunMultiplier : 1.0f);
	}

	void UpdateMoves()
	{
		if (cInput.GetKey("Move Forward"))
			m_Controller.MoveForward();
		if (cInput.GetKey("Move Back"))
			m_Controller.MoveBack();
		if (cInput.GetKey("Move Left"))
			m_Controller.MoveLeft();
		if (cInput.GetKey("Move Right"))
			m_Controller.MoveRight();
		if (cInput.GetKeyDown("Jump"))
			m_Controller.Jump();
	}

	void UpdateStates()
	{
		if (cInput.GetKeyDown("Run"))
		{
			isRunning = true;
			SetState("Run", true);
		}
		if (cInput.GetKeyUp("Run"))
		{
			isRunning = false;
			SetState("Run", false);
		}

		if (OptionsMenu.toggleCrouch == 1)
		{
			if (cInput.GetKeyDown("Crouch"))
			{
				isCrouching = !isCrouching;
				SetState("Crouch", isCrouching);
			}
		}
		else
		{
			if (cInput.GetKeyDown("Crouch"))
			{
				isCrouching = true;
				SetState("Crouch", true);
			}
			if (cInput.GetKeyUp("Crouch"))
			{
				isCrouching = false;
				SetState("Crouch", false);
			}
		}

		bool zoom = cInput.GetKey("Zoom") || Input.GetAxis("LeftT") > 0.1f;
		if (zoom != m_Zooming)
			SetState("Zoom", zoom);
		m_Zooming = zoom;
	}

	void UpdateFiring()
	{
		// the right trigger as a button, read as the arcade reads it
		if (Input.GetAxisRaw("RightT") > 0.1f)
		{
			isup++;
			isup = Mathf.Clamp(isup, 0, 2);
		}
		else
		{
			isup--;
		}
		isup = Mathf.Clamp(isup, -2, 2);

		bool pressed = cInput.GetKeyDown("Shoot") || isup == 1;
		bool held = cInput.GetKey("Shoot") || isup > 0;

		if (dontFire || isSwitching || haltFire > 0.0f || turnOff || ball || m_Inventory.show || looking || looking2)
		{
			fireGuage = 0.0f;
			m_Charging = false;
			return;
		}

		if (cInput.GetKeyDown("Reload"))
			CurrentShooter.Reload(CurrentShooter.AmmoMaxCount);

		if (pressed)
		{
			CurrentShooter.Fire();
			m_Charging = true;
		}
		else if (held && m_Charging)
		{
			fireGuage = Mathf.Min(1.0f, fireGuage + Time.deltaTime / ChargeTime);
		}
		else if (!held)
		{
			if (m_Charging && fireGuage >= 1.0f)
				CurrentShooter.Fire2();
			fireGuage = 0.0f;
			m_Charging = false;
		}
	}

	public void SetWeapon(int id)
	{
		if (id == m_CurrentWeaponID)
			return;
		m_CurrentWeaponID = id;
		fireGuage = 0.0f;
		m_Charging = false;
		ShowCurrentWeapon();
		if (!dontFire)
		{
			isSwitching = true;
			m_SwitchEnd = Time.time + SwitchTime;
			CurrentWeapon.AddForce2(DrawForce, Vector3.zero);
		}
	}

	void ShowCurrentWeapon()
	{
		vp_FPSWeapon current = CurrentWeapon;
		foreach (vp_FPSWeapon weapon in m_Weapons)
			weapon.gameObject.SetActive(weapon == current);
	}

	/// <summary>
	/// Takes the gun out when it is away and puts it away when it is out. With instant false (as the game
	/// calls it) the gun comes up with a dip of the weapon spring; with instant true it just appears.
	/// </summary>
	public void TurnOnGun(bool instant)
	{
		if (dontFire)
		{
			if (m_CurrentWeaponID == 0)
			{
				int saved = SaveGame.saveG.currentWeapon;
				bool holdsSaved = (saved == 1 && hasGun) || (saved == 2 && hasGun2) || (saved == 3 && hasGun3);
				SetWeapon(holdsSaved ? saved : hasGun ? 1 : hasGun2 ? 2 : hasGun3 ? 3 : 1);
			}
			dontFire = false;
			weaponCamera.GetComponent<Camera>().enabled = true;
			crosshair.BroadcastMessage("EnableMe", SendMessageOptions.DontRequireReceiver);
			if (!instant)
				CurrentWeapon.AddForce2(DrawForce, Vector3.zero);
		}
		else
		{
			dontFire = true;
			fireGuage = 0.0f;
			m_Charging = false;
			weaponCamera.GetComponent<Camera>().enabled = false;
			crosshair.BroadcastMessage("DisableMe", SendMessageOptions.DontRequireReceiver);
		}
	}

	public override void SetState(string state, bool on)
	{
		base.SetState(state, on);
		foreach (vp_Component part in m_Parts)
		{
			if (part == this || (m_WeaponStatesOff && IsWeaponPart(part)))
				continue;
			part.SetState(state, on);
		}
	}

	public override void ResetState()
	{
		base.ResetState();
		foreach (vp_Component part in m_Parts)
		{
			if (part != this)
				part.ResetState();
		}
	}

	public void ReenableWeaponStatesIn(float seconds)
	{
		foreach (vp_Component part in m_Parts)
		{
			if (IsWeaponPart(part))
				part.ResetState();
		}
		m_WeaponStatesOff = true;
		m_WeaponStatesTime = Time.time + seconds;
	}

	void SetWeaponState(string state, bool on)
	{
		foreach (vp_Component part in m_Parts)
		{
			if (IsWeaponPart(part))
				part.SetState(state, on);
		}
	}

	bool IsWeaponPart(vp_Component part)
	{
		return part.GetComponent<vp_FPSWeapon>() != null;
	}
}
