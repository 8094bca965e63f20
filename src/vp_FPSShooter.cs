/*
 * Fires projectiles from the camera toward whatever the camera ray hits, then handles the recoil,
 * firing sound, muzzle flash and ammunition for each shot. Awake finds the camera, creates the
 * muzzle flash and fills the ammo. Start finds the weapon, the second audio source and the spawn
 * point, then calls Refresh to set up the flash. Fire and Fire2 share one cooldown pair,
 * m_NextAllowedFireTime and m_NextAllowedReloadTime, with DryFire, Reload and PreventFiring.
 * Dry-firing locks the weapon until Reload sets the fire time again.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
[RequireComponent(typeof(vp_FPSWeapon))]
public class vp_FPSShooter : vp_Component
{
	protected vp_FPSWeapon m_Weapon;
	protected vp_FPSCamera m_Camera;
	
	//----------------------------------------------------------------------------

	// projectile
	public GameObject ProjectilePrefab;
	/// <summary>
	/// Used only by Fire2; Fire uses ProjectilePrefab.
	/// </summary>
	public GameObject ProjectilePrefab2;
	public float ProjectileScale = 1.0f;
	/// <summary>
	/// Maximum yaw deflection in degrees, either way, applied after a random roll.
	/// </summary>
	public float ProjectileSpread = 0.0f;
	/// <summary>
	/// Seconds between shots, so 0.3 allows about 3.3 shots per second.
	/// </summary>
	public float ProjectileFiringRate = 0.3f;
	/// <summary>
	/// Number of projectiles spawned per shot, each with its own random spread.
	/// </summary>
	public int ProjectileCount = 1;
	
	// indicates when the next bullet may be fired
	protected float m_NextAllowedFireTime = 0.0f;
	
	//----------------------------------------------------------------------------

	// motion
	public Vector3 MotionPositionRecoil = new Vector3(0.0f, 0.0f, -0.035f);
	public Vector3 MotionRotationRecoil = new Vector3(-10.0f, 0.0f, 0.0f);
	public float MotionPositionReset = 0.5f;
	public float MotionRotationReset = 0.5f;
	public float MotionPositionPause = 1.0f;
	public float MotionRotationPause = 1.0f;
	/// <summary>
	/// Multiplies both recoil vectors on a dry fire, so -0.1 turns (-10,0,0) into a small reversed
	/// kick of (1,0,0).
	/// </summary>
	public float MotionDryFireRecoil = -0.1f;

	//----------------------------------------------------------------------------

	// muzzle flash
	public GameObject MuzzleFlashPrefab;
	public Vector3 MuzzleFlashPosition = Vector3.zero;
	public Vector3 MuzzleFlashScale = Vector3.one;
	public float MuzzleFlashFadeSpeed = 0.075f;
	protected GameObject m_MuzzleFlash;
	protected vp_MuzzleFlash m_MuzzleFlashComponent;
	
	//--------------------------------------------------------------------------------

	// shells
	public GameObject ShellPrefab;
	public float ShellScale = 1.0f;
	public Vector3 ShellEjectDirection = new Vector3(1.0f, 1.0f, 1.0f);
	public Vector3 ShellEjectPosition = new Vector3(1.0f, 0.0f, 1.0f);
	public float ShellEjectVelocity = 0.2f;
	public float ShellEjectDelay = 0.0f;
	public float ShellEjectSpin = 0.0f;

	//----------------------------------------------------------------------------

	// sound
	public AudioClip SoundFire;
	public AudioClip SoundDryFire;
	public AudioClip SoundReload;
	/// <summary>
	/// Lower and upper bounds for the random pitch of the firing sound.
	/// </summary>
	public Vector2 SoundFirePitch = new Vector2(1.0f, 1.0f);

	//----------------------------------------------------------------------------

	// ammo
	public int AmmoMaxCount = 10;
	public float AmmoReloadTime = 1.5f;
	protected int m_AmmoCount = 0;
	protected float m_NextAllowedReloadTime = 0.0f;	// indicates when the next reload can take place

    /// <summary>
    /// Child object carrying a Life component, used as the projectile spawn point.
    /// </summary>
    private GameObject bPointer;

    private Life playerLife;

    /// <summary>
    /// When zero, Fire plays on the main AudioSource; otherwise it plays on audio2 and resets this
    /// to zero.
    /// </summary>
    private int soundChannel;
    private AudioSource audio2;

	void Awake()
	{
		base.Awake();
		
		// The camera is searched for from the root, so it may sit anywhere in the player
		// hierarchy.
		m_Camera = transform.root.GetComponentInChildren<vp_FPSCamera>();
        playerLife = transform.root.GetComponent<Life>();
		
		if(m_Camera == null)
		{
			Debug.LogError("Camera is null.");
			// Returning here leaves the muzzle flash uncreated and the ammo at zero.
			return;
		}
		
		if(MuzzleFlashPrefab != null)
		{
			m_MuzzleFlash = (GameObject)GameObject.Instantiate(MuzzleFlashPrefab, m_Camera.transform.position, m_Camera.transform.rotation);
			m_MuzzleFlash.name = transform.name + "MuzzleFlash";
			// Parenting to the camera makes MuzzleFlashPosition in Refresh a camera-local offset.
			m_MuzzleFlash.transform.parent = m_Camera.transform;
		}
		
		m_NextAllowedFireTime = Time.time;
		m_NextAllowedReloadTime = Time.time;
		// The weapon starts with a full magazine.
		m_AmmoCount = AmmoMaxCount;
	}
	
	//--------------------------------------------------------------------------

	
	void Start()
	{
		base.Start();

		// Fire and Fire2 return early until this runs, because m_Weapon is null before then.
		m_Weapon = transform.GetComponent<vp_FPSWeapon>();

		GetComponent<AudioSource>().playOnAwake = false;
		GetComponent<AudioSource>().dopplerLevel = 0;

        // Throws if no child named "Sound2_" exists.
        audio2 = transform.FindChild("Sound2_").GetComponent<AudioSource>();
        // The second source copies the main volume so both firing sounds match in loudness.
        audio2.volume = GetComponent<AudioSource>().volume;
		
		bPointer = GetComponentInChildren<Life>().gameObject;

		// m_MuzzleFlashComponent is only assigned in Refresh, so the flash stays inactive until
		// Refresh runs after Awake.
		Refresh();
	}
	
	//--------------------------------------------------------------------------
	
	// this is the external interface for firing the weapon
	public void Fire()
	{

        // Firing is ignored in the first two seconds after a level loads, and while the player's
        // Life has dontHit set.
        if (Time.timeSinceLevelLoad < 2f || playerLife.dontHit)
            return;
		

		if(m_Weapon == null)
			return;
		
        // don't fire if the 'firing rate' of the m_Weapon hasn't expired
		if(Time.time < m_NextAllowedFireTime)
			return;

        // dry-fire if no ammo... and don't consume our 'firing rate' because a dry-fire must be repeated to continue
		if(AmmoCount < 1)
		{
			DryFire();
			return;
		}
		
		// The order matters: the cooldown is only consumed once ammo is confirmed.
		m_NextAllowedFireTime = Time.time + ProjectileFiringRate;
		// A shot clears any pending reload cooldown, so Reload can run right after firing.
		m_NextAllowedReloadTime = Time.time;
		m_AmmoCount--;

		// The springs are reset before the new recoil force is added, so each shot starts from the
		// configured reset and pause values.
		m_Weapon.ResetSprings(MotionPositionReset, MotionRotationReset, MotionPositionPause, MotionRotationPause);
		m_Weapon.AddForce2(MotionPositionRecoil, MotionRotationRecoil);

        m_Camera.isShooting = true;
        // The coroutine keeps isShooting true for 0.1 seconds after each shot.
        StartCoroutine("StopSound");
        if (GetComponent<AudioSource>() != null)
        {
            
            if(soundChannel == 0){
            	GetComponent<AudioSource>().pitch = UnityEngine.Random.Range(SoundFirePitch.x, SoundFirePitch.y);
            	GetComponent<AudioSource>().clip = SoundFire;
                GetComponent<AudioSource>().Play();
            }else{
              
            	audio2.pitch = UnityEngine.Random.Range(SoundFirePitch.x, SoundFirePitch.y);
            	audio2.clip = SoundFire;
                audio2.Play();
            	soundChannel = 0;
            }
        }
		
		for(int x=0; x<ProjectileCount; x++)
		{
			if(ProjectilePrefab != null)
			{
				GameObject p=null;


                // The camera ray finds the aimed point, and the projectile is sent from the spawn
                // point toward it.
                Ray ray = new Ray(m_Camera.transform.position, m_Camera.transform.forward);
                RaycastHit hit;
                Vector3 pos = bPointer.transform.position;
                // A weapon named "2Shotgun" skips the raycast and always fires straight from the
                // camera.
                if (transform.name.CompareTo("2Shotgun") == 0)
                {
                    p = (GameObject)GameObject.Instantiate(ProjectilePrefab, m_Camera.transform.position, m_Camera.transform.rotation);
                }
                else if (Physics.Raycast(ray, out hit, 1000, LayerMaskHelper.EverythingBut(2, 11)))
                {

                    // For a hit beyond 5 units, the shot spawns at bPointer and is rotated to face
                    // the hit point.
                    if (hit.distance > 5)
                        p = (GameObject)GameObject.Instantiate(ProjectilePrefab, pos, Quaternion.LookRotation(hit.point - pos));
                    else
                    {
                        // For close hits, the shot spawns at the camera instead, because aiming
                        // from the offset spawn point would miss the point under the crosshair.
                        p = (GameObject)GameObject.Instantiate(ProjectilePrefab, m_Camera.transform.position, m_Camera.transform.rotation);

                        p.GetComponentInChildren<LaserBeam>().enabled = false;
                        p.GetComponent<vp_Bullet>().accurate = true;
                        p.GetComponent<vp_Bullet>().enabled=true;
                        
                        // The LaserBeam child is disabled and then destroyed, and the bullet is
                        // flagged accurate.
                        Destroy(p.GetComponentInChildren<LaserBeam>().gameObject);
                    }
                }
                else
                {
                    // With no hit within 1000 units, the shot leaves the spawn point parallel to
                    // the camera's view.
                    p = (GameObject)GameObject.Instantiate(ProjectilePrefab, pos, m_Camera.transform.rotation);
                }
				
				p.transform.localScale = new Vector3(ProjectileScale, ProjectileScale, ProjectileScale);
				
				// A random roll about the forward axis comes first, so the yaw below deflects in a
				// random direction around the aim.
				p.transform.Rotate(0.0f, 0.0f, UnityEngine.Random.Range(0, 360));
				// For example, ProjectileSpread 2 tilts the shot up to 2 degrees off-axis.
				p.transform.Rotate(0.0f, UnityEngine.Random.Range(-ProjectileSpread, ProjectileSpread), 0.0f);
			}
		}

		if(m_MuzzleFlashComponent != null)
		{
			m_MuzzleFlashComponent.Shoot();
		}
	}
    /// <summary>
    /// Same flow as Fire, with these differences: it uses ProjectilePrefab2, ignores dontHit, has
    /// no shotgun case, and always plays on the main source at pitch 0.7.
    /// </summary>
    public void Fire2()
    {

        if (Time.timeSinceLevelLoad < 2f)
            return;


        if (m_Weapon == null)
            return;

        // don't fire if the 'firing rate' of the m_Weapon hasn't expired
        if (Time.time < m_NextAllowedFireTime)
            return;

        // dry-fire if no ammo... and don't consume our 'firing rate' because a dry-fire must be repeated to continue
        if (AmmoCount < 1)
        {
            DryFire();
            return;
        }

        m_NextAllowedFireTime = Time.time + ProjectileFiringRate;
        m_NextAllowedReloadTime = Time.time;
        m_AmmoCount--;

        m_Weapon.ResetSprings(MotionPositionReset, MotionRotationReset, MotionPositionPause, MotionRotationPause);
        m_Weapon.AddForce2(MotionPositionRecoil, MotionRotationRecoil);

        m_Camera.isShooting = true;
        StartCoroutine("StopSound");
        if (GetComponent<AudioSource>() != null)
        {
            GetComponent<AudioSource>().pitch = 0.7f;
            GetComponent<AudioSource>().clip = SoundFire;
            GetComponent<AudioSource>().Play();
        }

        for (int x = 0; x < ProjectileCount; x++)
        {
            if (ProjectilePrefab2 != null)
            {
                GameObject p=null;
                

                Ray ray = new Ray(m_Camera.transform.position, m_Camera.transform.forward);
                RaycastHit hit;
                Vector3 pos = bPointer.transform.position;
                if (Physics.Raycast(ray, out hit, 1000, LayerMaskHelper.EverythingBut(2, 11)))
                {

                    if (hit.distance > 5)
                        p = (GameObject)GameObject.Instantiate(ProjectilePrefab2, pos, Quaternion.LookRotation(hit.point - pos));
                    else
                    {
                        p = (GameObject)GameObject.Instantiate(ProjectilePrefab2, m_Camera.transform.position, m_Camera.transform.rotation);

                        p.GetComponentInChildren<LaserBeam>().enabled = false;
                        p.GetComponent<vp_Bullet>().accurate = true;
                        p.GetComponent<vp_Bullet>().enabled = true;

                        Destroy(p.GetComponentInChildren<LaserBeam>().gameObject);
                    }
                }
                else
                {
                    p = (GameObject)GameObject.Instantiate(ProjectilePrefab2, pos, m_Camera.transform.rotation);
                }

                p.transform.localScale = new Vector3(ProjectileScale, ProjectileScale, ProjectileScale);

                p.transform.Rotate(0.0f, 0.0f, UnityEngine.Random.Range(0, 360));
                p.transform.Rotate(0.0f, UnityEngine.Random.Range(-ProjectileSpread, ProjectileSpread), 0.0f);
            }
        }

        if (m_MuzzleFlashComponent != null)
        {
            m_MuzzleFlashComponent.Shoot();
        }
    }

    /// <summary>
    /// Started by name through StartCoroutine, so renaming this method means updating those calls
    /// too.
    /// </summary>
    private IEnumerator StopSound()
    {
        yield return new WaitForSeconds(0.1f);
        m_Camera.isShooting = false;
    }
	/// <summary>
	/// Applies a scaled recoil, plays the dry-fire sound and blocks further firing.
	/// </summary>
	public void DryFire()
	{
		m_Weapon.AddForce2(MotionPositionRecoil * MotionDryFireRecoil, MotionRotationRecoil * MotionDryFireRecoil);

        if (GetComponent<AudioSource>() != null)
        {
            GetComponent<AudioSource>().pitch = 1.0f;

            GetComponent<AudioSource>().PlayOneShit(SoundDryFire, 1.0f);

            // This pushes the next fire time about a million seconds ahead, so only Reload (or the
            // NextAllowedFireTime setter) makes the weapon fire again.
            PreventFiring(1000000);
        }
		
	}
	
	//--------------------------------------------------------------------------------
	
	public void Reload(int ammoCount)
	{
		// Calls made during the reload cooldown are ignored entirely, so no ammo is added.
		if(Time.time < m_NextAllowedReloadTime)
			return;
		
		m_NextAllowedReloadTime = Time.time + AmmoReloadTime;
		m_AmmoCount += ammoCount;
		// Ammo is capped at the maximum: with 3 rounds, AmmoMaxCount 10 and Reload(10), the count
		// becomes 10, not 13.
		m_AmmoCount = Mathf.Min(AmmoMaxCount, m_AmmoCount);

        if (GetComponent<AudioSource>() != null)
        {
            GetComponent<AudioSource>().pitch = 1.0f;
            GetComponent<AudioSource>().PlayOneShit(SoundReload, 1.0f);
            // Firing is held back for the reload time plus 20 percent, for example 1.5 + 0.3 = 1.8
            // seconds. This also lifts a dry-fire lock, but only when an AudioSource is present.
            m_NextAllowedFireTime = Time.time + AmmoReloadTime + AmmoReloadTime*0.2f;
        }
	}
	
	//--------------------------------------------------------------------------------
	
	public int AmmoCount
	{
		get
		{
			return m_AmmoCount;
		}
		set
		{
			// Writes directly, without the AmmoMaxCount cap that Reload applies.
			m_AmmoCount = value;
		}
	}
	
	
	public float NextAllowedReloadTime
	{
		get
		{
			return m_NextAllowedReloadTime;
		}
		set
		{
			m_NextAllowedReloadTime = value;
		}
	}

	//----------------------------
	
	public float NextAllowedFireTime
	{
		get
		{
			return m_NextAllowedFireTime;
		}
		set
		{
			m_NextAllowedFireTime = value;
		}
	}
	
	//--------------------------------------------------------------------------------
	
	protected void EjectShell()
	{
		GameObject shell = null;
		
		// The shell appears at ShellEjectPosition, converted from camera-local to world space.
		shell = (GameObject)GameObject.Instantiate(ShellPrefab, m_Camera.transform.position + m_Camera.transform.TransformDirection(ShellEjectPosition), m_Camera.transform.rotation);
		shell.transform.localScale = new Vector3(ShellScale, ShellScale, ShellScale);

		// Puts the shell on layer 29.
		vp_Layer.Set(shell.gameObject, 29, false);
		
		if(shell.GetComponent<Rigidbody>())
		{
			// Ejection uses the weapon's own transform direction, while the spawn point uses the
			// camera's.
			shell.GetComponent<Rigidbody>().AddForce(transform.TransformDirection(ShellEjectDirection) * ShellEjectVelocity, ForceMode.Impulse);
		}
		
		// Spin adds a random torque whose sign is chosen by a coin flip. This path assumes the
		// shell has a Rigidbody, unlike the force step above.
		if(ShellEjectSpin > 0.0f)
		{
			if(Random.value > 0.5f)
			{
				shell.GetComponent<Rigidbody>().AddRelativeTorque(-Random.rotation.eulerAngles * ShellEjectSpin);
			}
			else
			{
				shell.GetComponent<Rigidbody>().AddRelativeTorque(Random.rotation.eulerAngles * ShellEjectSpin);
			}
		}
	}
	
	//--------------------------------------------------------------------------------
	
	public void PreventFiring(float seconds)
	{
		// Overwrites any later fire time rather than extending it.
		m_NextAllowedFireTime = Time.time + seconds;
	}
	
	//--------------------------------------------------------------------------------
	
	public GameObject MuzzleFlash
	{
		get
		{
			return m_MuzzleFlash;
		}
	}
	
	/// <summary>
	/// Applies the inspector's position, scale and fade speed to the flash. It is safe to call
	/// again after those values change.
	/// </summary>
	public override void Refresh()
	{
		if(m_MuzzleFlash != null)
		{
			m_MuzzleFlash.transform.localPosition = MuzzleFlashPosition;
			m_MuzzleFlash.transform.localScale = MuzzleFlashScale;

			// The component is looked up by its type name as a string.
			m_MuzzleFlashComponent = (vp_MuzzleFlash)m_MuzzleFlash.GetComponent("vp_MuzzleFlash");
			
			if(m_MuzzleFlashComponent != null)
			{
				m_MuzzleFlashComponent.FadeSpeed = MuzzleFlashFadeSpeed;
			}
		}
	}
}
