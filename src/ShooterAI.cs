/*
 * Runs a watching enemy that alerts on the player, rouses nearby allies and then fires or spawns
 * helpers, and calms down once the player is lost. ShooterSpot on a child object casts forward,
 * zeroes forget on sight and calls Attack. Attack hides the view cone, turns on look-at tracking,
 * alarm audio and red lights, and starts DelayShot. Each frame Update measures distance and height
 * to the player and calls ResetCamera when the player is lost, after which the rotation eases back
 * to the rest pose wrot that Start builds from the angles recorded in Awake.
 */
using UnityEngine;
using System.Collections;

public class ShooterAI : MonoBehaviour
{
	public AutoFire autoFire;
	public float speed = 20f;
	public float maxDist = 20f;
	public bool canRotate = true;
    public float xval = 40f;
    /// <summary>
    /// Seconds without sight before the alert ends. ShooterSpot adds Time.deltaTime to forget on
    /// each frame with no player hit, so with 3 the reset comes about 3 s after the player leaves
    /// the cast.
    /// </summary>
    public float forgetTime = 3f;
    public bool doAddDisabler = true;
    public SmoothLookAt cameraLook;
    public Transform player;
    public float dist;
    public float yval;
    public bool canFire;
    public float notifyDist = 15f;
	public GameObject trapObject;
    public GameObject appendages;
    public Flare[] flares;
    public Renderer viewCone;
    public GameObject spawnPoint;
    public GameObject enemy;
    public GameObject spotLight;
    public Renderer theBase;
    Transform thisTransform;
    /// <summary>
    /// Copy of maxDist taken in Awake, which Attack writes back into maxDist when it is called
    /// while the player is out of range.
    /// </summary>
    public float oMaxDist;
    /// <summary>
    /// Slot in the saved enemy array; Start hides this enemy when that slot is true.
    /// </summary>
    public int myIndex;
    public SaveGame save;

    GameObject _Disabler;
    public GameObject laserBeamThing;
    /// <summary>
    /// Seconds since the player was last seen. ShooterSpot writes it and Attack zeroes it.
    /// </summary>
    public float forget;
    public GameObject buddy;
    public Animation parentAnim;
    /// <summary>
    /// Set by Start for an enemy restored as killed, and makes DisableCamera do nothing.
    /// </summary>
    public bool yesDead;
	
	/// <summary>
	/// Gives the same idle look as ResetCamera, but it switches the light and spotlight fully off
	/// and silences the spotlight audio at once instead of fading it. It also disables this
	/// component, so Update stops and Attack returns early.
	/// </summary>
	public void DisableCamera()
	{
		if (yesDead)
		{
			return;
		}

		autoFire.enabled = false;
		cameraLook.enabled = false;
		if (trapObject)
		{
			trapObject.SetActive(false);
		}
		// Passing true includes inactive children, so the light is found even while appendages is
		// hidden. flares[0] is the idle flare and flares[1] the one Attack applies.
		appendages.GetComponentsInChildren<Light>(true)[0].color = Color.white;
		appendages.GetComponentsInChildren<Light>(true)[0].flare = this.flares[0];
		appendages.GetComponentsInChildren<Light>(true)[0].enabled = false;
        this.viewCone.enabled = true;
		notify = false;

        if (laserBeamThing)
        {
            laserBeamThing.SetActive(false);
        }

        if (theBase)
        {
            this.theBase.materials[0].color = Color.gray;
        }
        if (spotLight)
        {
            spotLight.GetComponent<AudioSource>().volume = 0f;
            spotLight.GetComponent<Light>().enabled = false;
        }
        this.autoFire.myLayer = 2;
        enabled = false;
	}
	
	/// <summary>
	/// Creates a child named Disabler with canDie set and, when buddy is assigned, comp pointed at
	/// buddy. Start calls it only if doAddDisabler is set.
	/// </summary>
	void AddDisabler()
	{
        _Disabler = new GameObject("Disabler");
        _Disabler.transform.parent = transform;
        _Disabler.AddComponent<Disabler>();
        _Disabler.GetComponent<Disabler>().canDie = true;
        if (buddy)
        {
            _Disabler.GetComponent<Disabler>().comp = buddy;
        }
	}
	
	void Awake()
	{
		cameraLook = GetComponent<SmoothLookAt>();
		cameraLook.damping = 14f;
		cameraLook.smooth = true;
		oMaxDist = maxDist;
		// The player is the parent of the main camera. Its Life supplies the dontHit flag that
		// Update checks.
		player = Camera.main.transform.parent;
        playerLife = player.GetComponent<Life>();
        if (canRotate == false)
        {
            // Start still calls parentAnim.Play later, whatever canRotate is.
            transform.parent.GetComponent<Animation>().Stop();
        }
		// These local angles become wrot in Start.
		yval = transform.localEulerAngles.y;
        xval = transform.localEulerAngles.x;
        thisTransform = transform;
	}
	
	void Start()
	{
        save = SaveGame.saveG;
        // On a loaded save, the enemy whose slot matches myIndex is restored as killed. Its parent
        // and itself are deactivated, a parent named Sphere has its grandparent's audio disabled,
        // and a child named Stick is destroyed.
        if (save.hasSaved == 1)
        {
            for (int i = 0; i < save.enemy.Length; i++)
            {
                if (save.enemy[i] == true && myIndex == i)
                {
                    if (transform.parent.name == "Sphere")
                    {
                        if (transform.parent.transform.parent.GetComponent<AudioSource>())
                        {
                            transform.parent.transform.parent.GetComponent<AudioSource>().enabled = false;
                        }
                    }
                    if (transform.FindChild("Stick"))
                    {
                        Destroy(transform.FindChild("Stick").gameObject);
                    }
                    transform.parent.gameObject.SetActive(false);
                    gameObject.SetActive(false);
                    yesDead = true;
                }
            }
        }

        if (doAddDisabler == true)
        {
            AddDisabler();
        }
        wrot = new Vector3(xval, yval, 0f);
        parentAnim.Play();
	}
	
	/// <summary>
	/// Snaps straight to the rest pose and restarts the parent animation.
	/// </summary>
	void ShooterResume()
	{
        transform.localEulerAngles = wrot;
		parentAnim.Play();
	}
	
	void Update()
	{
        if (dead)
        {
            return;
        }

        // Attack and ShooterSpot read this cached dist instead of measuring again.
        dist = Vector3.Distance((player).transform.position, thisTransform.position);
        hDiff = Mathf.Abs((player).transform.position.y - thisTransform.position.y);

        // Any one of these ends the alert: the player is beyond maxDist, or more than 8 units
        // above or below while tracking; the player is flagged dontHit; or forget is past
        // forgetTime. For example, a player 9 units higher triggers a reset even well inside
        // maxDist.
        if ((dist > maxDist && cameraLook.enabled == true) || (hDiff > 8f && cameraLook.enabled == true) || playerLife.dontHit ||forget > forgetTime)
        {
           ResetCamera();
        }

        // reset stays true until the next Attack. The factor 5 * deltaTime closes about a twelfth
        // of the remaining angle per frame at 60 fps.
        if (reset == true)
        {
            Quaternion toRot = Quaternion.Euler(wrot);
            thisTransform.localRotation = Quaternion.Lerp(thisTransform.localRotation, toRot, 5f * Time.deltaTime);
        }

      

        // Fades the audio out at one unit per second, so the 0.5 that the fade-in reaches drops to
        // silence in about half a second. Clearing turnOnSound first stops a fade-in from fighting
        // the fade-out.
        if (spotLight && turnOffSound)
        {
            turnOnSound = false;
            if (spotLight.GetComponent<AudioSource>().volume > 0f)
            {
                spotLight.GetComponent<AudioSource>().volume -= 1f * Time.deltaTime;
            }
            else
            {
                turnOffSound = false;
            }
            spotLight.GetComponent<Light>().enabled = false;
        }

        if (spotLight && turnOnSound)
        {
            if (spotLight.GetComponent<AudioSource>().volume < 0.5f)
            {
                spotLight.GetComponent<AudioSource>().volume += 1f * Time.deltaTime;

            }
            else
            {
                turnOnSound = false;
            }
        }
       

        // Out of range, the rotation snaps to the rest pose each frame and overrides the lerp
        // above.
        if (dist > maxDist)
        {
            thisTransform.localEulerAngles = new Vector3(xval, yval, 0f);
        }

	}

    /// <summary>
    /// Returns the enemy to its idle look and starts the eased return and audio fade in Update.
    /// Clearing notify lets the next alert rouse allies again. The component stays enabled, so a
    /// later sighting can re-trigger Attack.
    /// </summary>
    void ResetCamera()
    {
        reset = true;
        autoFire.enabled = false;
        cameraLook.enabled = false;
        if (trapObject)
        {
            trapObject.SetActive(false);
        }
        appendages.GetComponentInChildren<Light>(true).color = Color.white;
		appendages.GetComponentInChildren<Light>(true).flare = this.flares[0];
		this.viewCone.enabled = true;
		notify = false;
        if (theBase)
        {
            this.theBase.materials[0].color = Color.gray;
        }
       turnOffSound = true;
    }

    /// <summary>
    /// Like ResetCamera, but it switches the spotlight off at once and zeroes the parent's local
    /// rotation. It leaves reset and enabled unchanged.
    /// </summary>
    public void Die()
    {
        autoFire.enabled = false;
        cameraLook.enabled = false;
        if (trapObject)
        {
            trapObject.SetActive(false);
        }
        appendages.GetComponentInChildren<Light>(true).color = Color.white;
        appendages.GetComponentInChildren<Light>(true).flare = this.flares[0];
        this.viewCone.enabled = true;
        notify = false;
        if (theBase)
        {
            this.theBase.materials[0].color = Color.gray;
        }

        if (spotLight)
        {
            spotLight.GetComponent<AudioSource>().volume = 0f;
            spotLight.GetComponent<Light>().enabled = false;
        }
        this.thisTransform.parent.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
    }

    /// <summary>
    /// Called by ShooterSpot on sight and by allies through NotifyBuddies. reset is cleared before
    /// any check, so even an ignored call stops the eased return. The alert steps run only while
    /// the view cone is visible, so repeated calls during an alert just refresh forget.
    /// </summary>
    public void Attack()
    {
        reset = false;
        if (!enabled)
        {
            return;
        }
        if (dist > maxDist || dead)
        {
            maxDist = oMaxDist;
            return;
        }

        forget = 0f;
        if (this.viewCone.enabled)
        {
           
            if (!notify)
            {
                // notify is set inside NotifyBuddies before it sends anything. When an ally's
                // Attack echoes back here, this enemy does not notify again, which would otherwise
                // bounce messages between allies without end.
                NotifyBuddies(transform.position, notifyDist);
            }
            this.viewCone.enabled = false;
            this.cameraLook.enabled = true;
            if (!GetComponent<AudioSource>().isPlaying)
            {
                GetComponent<AudioSource>().Play();
            }
            if(trapObject)
			{
				trapObject.SetActive(true);
			}
            StartCoroutine("DelayShot");
            // This overload skips inactive children, so the light is looked up only while
            // appendages is active.
            if (this.appendages.activeSelf)
            {
                appendages.GetComponentInChildren<Light>().color = Color.red;
            }
            if (this.appendages.activeSelf)
            {
                appendages.GetComponentInChildren<Light>().flare = this.flares[1];
            }
            if (this.theBase)
            {
                this.theBase.materials[0].color = Color.red;
            }
            if (spotLight)
            {
                spotLight.GetComponent<Light>().enabled = true;
                turnOnSound = true;
            }
        }
    }

    void NotifyBuddies(Vector3 center, float radius)
    {
        notify = true;
        // Sends Attack to the colliders that the LayerMaskHelper.OnlyIncluding(9) mask selects
        // within radius. Receivers with no Attack method are ignored.
        Collider[] hitColliders = Physics.OverlapSphere(center, radius, LayerMaskHelper.OnlyIncluding(9));
        foreach (Collider c in hitColliders)
        {
            c.SendMessage("Attack", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Half a second after an alert, it enables AutoFire if canFire is set. Otherwise it spawns
    /// temporary enemies at spawnPoint, each sent MakeTemp: one, or two when Options.difficulty is
    /// exactly 2. No spawn happens while an earlier first spawn still exists.
    /// </summary>
    IEnumerator DelayShot()
    {
        yield return new WaitForSeconds(0.5f);
        if (canFire)
        {
            autoFire.enabled = true;
        }
        else
        {
            if (penis == null)
            {
                penis = (GameObject)Instantiate(enemy, spawnPoint.transform.position, Quaternion.identity);
                penis.SendMessage("MakeTemp");

                if (Options.difficulty == 2f)
                {
                    penis2 = (GameObject)Instantiate(enemy, spawnPoint.transform.position, Quaternion.identity);
                    penis2.SendMessage("MakeTemp");
                }

            }
            // Polls every 0.25 s while enabled. Unity's null check treats a destroyed first spawn
            // as missing; the enemy then respawns if the cone is still hidden, and the loop ends
            // once the cone shows again. The second spawn is not checked.
            while (enabled)
            {
                yield return new WaitForSeconds(0.25f);
                if (!penis)
                {
                    if (enabled == false)
                    {
                        Destroy(this);
                    }
                    if (!viewCone.enabled)
                    {
                        penis = (GameObject)Instantiate(enemy, spawnPoint.transform.position, Quaternion.identity);
                        penis.SendMessage("MakeTemp");

                        if (Options.difficulty == 2f)
                        {
                            penis2 = (GameObject)Instantiate(enemy, spawnPoint.transform.position, Quaternion.identity);
                            penis2.SendMessage("MakeTemp");
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            }


        }
    }

    GameObject penis;
    GameObject penis2;
    float hDiff;
    bool turnOffSound;
    Life playerLife;
    bool dead;
    bool turnOnSound;
    Vector3 wrot;
    bool notify;
    /// <summary>
    /// True from ResetCamera until the next Attack, and while set Update eases the rotation toward
    /// wrot.
    /// </summary>
    bool reset;
}
