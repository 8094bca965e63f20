/*
 * Starts as a child of a target object, then detaches itself so it can keep running while that
 * former parent (`theThing`) is inactive. On a random 0.5–1 s interval, FakeUpdate deactivates the
 * target and the optional `comp`, broadcasting Resume first. This happens when the target is
 * beyond `maxDist`, more than 12 units away vertically with a height check on, or when the player
 * is blacked out and `canDie` is set. FakeUpdate reactivates the target when it is back in range.
 * The target's audio priority drops to 184 when far. CamMessager events keep the target active
 * while an enabled terminal camera is within 50 units, and FlyCamera flying forces it active.
 */
using System;
using UnityEngine;
public class Disabler : MonoBehaviour
{
	private Transform theThing;
	private Transform player;
	private float dist;
	public float maxDist = 80f;
	private Life playerLife;
	public bool canDie;
	public bool canDie2 = true;
	public GameObject comp;
	public bool debris;
	private bool go;
	public bool heightCheck;
	public bool heightCheck2;
	public float delay;
	private bool hasAudio;
	/// <summary>
	/// Default priority restored when near; a source already set below 128 (higher priority in
	/// Unity) keeps its own value instead.
	/// </summary>
	private int defPriority = 128;
	/// <summary>
	/// Range inside which the default priority applies; a source whose maxDistance is under 25 uses
	/// maxDistance + 1 instead.
	/// </summary>
	private float audioDist = 25f;
	private AudioSource thingAudio;
	private float timerDuration = 0.5f;
	protected bool nearCamera;
	public GameObject[] cameras;
	private void Start()
	{
		cameras = GameObject.FindGameObjectsWithTag("TerminalCameras");
		DelAdd();
		// Chosen before InvokeRepeating below reads it, so each instance ticks at its own fixed
		// interval.
		this.timerDuration = UnityEngine.Random.Range(0.5f, 1f);
		this.player = Camera.main.transform.parent;
		this.playerLife = this.player.GetComponent<Life>();
		this.theThing = base.transform.parent;
		// Unparenting keeps this object active when SetActive(false) is later called on theThing.
		base.transform.parent = null;
		base.InvokeRepeating("FakeUpdate", 1f, timerDuration);
		base.transform.name = "ZDisabler";
		if (this.theThing.GetComponent<AudioSource>() && !this.theThing.GetComponent<AudioPriorityDistance>())
		{
			this.thingAudio = this.theThing.GetComponent<AudioSource>();
			this.hasAudio = true;
			if (this.thingAudio.priority < 128)
			{
				this.defPriority = this.thingAudio.priority;
			}
			if (this.thingAudio.maxDistance < 25f)
			{
				this.audioDist = this.thingAudio.maxDistance + 1f;
			}
		}
		else
		{
			this.hasAudio = false;
		}
	}
	private void DelAdd()
	{
		CamMessager.main.OnCamEnable += new CamMessager.CamMsg(CheckNearCamera);
		CamMessager.main.OnCloseNear += new CamMessager.CamMsg(CameraDisabled);
	}
	private void OnDestroy()
	{
		CamMessager.main.OnCamEnable -= new CamMessager.CamMsg(CheckNearCamera);
		CamMessager.main.OnCloseNear -= new CamMessager.CamMsg(CameraDisabled);
	}
	private void Update()
	{
		// Once the target is gone, this helper removes itself too.
		if (this.theThing == null)
		{
			UnityEngine.Object.Destroy(base.gameObject);
			base.enabled = false;
			return;
		}
		if (this.playerLife.isBlack && this.canDie && !this.debris)
		{
			return;
		}
		if (this.nearCamera)
		{
			this.theThing.gameObject.SetActive(true);
			if (this.comp)
			{
				this.comp.SetActive(true);
			}
			return;
		}
	}
	private void FakeUpdate()
	{
		if (this.theThing == null)
		{
			base.enabled = false;
			return;
		}
		if (this.hasAudio)
		{
			// `dist` still holds the value computed further down on the previous tick.
			if (this.dist <= this.audioDist * this.audioDist)
			{
				this.thingAudio.priority = this.defPriority;
			}
			else
			{
				this.thingAudio.priority = 184;
			}
		}
		if (this.nearCamera)
		{
			return;
		}
		if (FlyCamera.isFlying)
		{
			this.theThing.gameObject.SetActive(true);
			return;
		}
		if (this.theThing == null)
		{
			UnityEngine.Object.Destroy(base.gameObject);
			Debug.LogWarning("Nothing to disable");
			base.gameObject.SetActive(false);
			return;
		}
		if (this.heightCheck2 || this.heightCheck)
		{
			// Signed height difference; beyond 12 units either way the target is switched off and
			// the distance check below is skipped.
			this.dist = this.theThing.position.y - this.player.position.y;
			if (Mathf.Abs(this.dist) > 12f)
			{
				if (this.theThing.gameObject.activeSelf)
				{
					if (this.comp)
					{
						// Resume is broadcast before deactivation, so a Droid below resets to its
						// Return state.
						this.comp.BroadcastMessage("Resume", SendMessageOptions.DontRequireReceiver);
					}
					this.theThing.BroadcastMessage("Resume", SendMessageOptions.DontRequireReceiver);
					this.theThing.gameObject.SetActive(false);
					if (this.comp)
					{
						this.comp.SetActive(false);
					}
				}
				return;
			}
		}
		this.dist = (this.theThing.position - this.player.position).sqrMagnitude;
		// Squared comparison: with maxDist 80, anything farther than 6400 squared units (80 units)
		// is switched off.
		if ((this.dist > this.maxDist * this.maxDist && this.theThing.gameObject.activeSelf) || (this.playerLife.isBlack && this.canDie))
		{
			if (this.comp)
			{
				this.comp.BroadcastMessage("Resume", SendMessageOptions.DontRequireReceiver);
			}
			this.theThing.BroadcastMessage("Resume", SendMessageOptions.DontRequireReceiver);
			this.theThing.gameObject.SetActive(false);
			if (this.comp)
			{
				this.comp.SetActive(false);
			}
		}
		else if (((this.dist < this.maxDist * this.maxDist && !this.theThing.gameObject.activeSelf && !this.playerLife.isBlack) || (!this.canDie && this.dist < this.maxDist * this.maxDist)) && !this.theThing.gameObject.activeSelf)
		{
			this.theThing.gameObject.SetActive(true);
			if (this.comp)
			{
				this.comp.SetActive(true);
			}
		}
	}
	private void CheckNearCamera()
	{
		if (!this.theThing)
		{
			return;
		}
		for (int i = 0; i < this.cameras.Length; i++)
		{
			GameObject cameraObject = this.cameras[i];
			// 2500 is 50 squared.
			if ((cameraObject.transform.position - this.theThing.position).sqrMagnitude < 2500f && cameraObject.GetComponent<Camera>().enabled)
			{
				this.nearCamera = true;
				break;
			}
		}
	}
	private void CameraDisabled()
	{
		this.nearCamera = false;
	}
}
