/*
 * Culls a renderer based on where the player object is. Start calls FakeAwake to cache the player
 * transform (the main camera's parent unless `tempgo` is set) and the renderer, and to read the
 * flags. Start then runs FakeUpdate once a second and subscribes to CamMessager events. In
 * FakeUpdate, squared distance, height difference and several fixed world-coordinate regions
 * chosen by flags switch the renderer, and later checks can overwrite earlier ones. OnCamEnable
 * marks the object near an enabled terminal camera and OnCloseNear clears the mark. While near a
 * camera or while FlyCamera is flying, the renderer is forced on unless a lastHalf flag is set.
 */
using System;
using System.Collections;
using UnityEngine;
[AddComponentMenu("Add Disable by Distance")]
public class DisableByDistance : MonoBehaviour
{
	private Transform other;
	private float dist;
	/// <summary>
	/// Compared as a square against sqrMagnitude, so 100 means the renderer hides beyond 100 units
	/// (10000 squared).
	/// </summary>
	private float maxDist = 100f;
	private Renderer thisRenderer;
	private Transform thisTransform;
	private float hDiff;
	public bool shadowCheck = true;
	public bool disableSound;
	public bool bottomPiece;
	public bool lastHalf;
	public bool behindDoor;
	public bool lastHalf2;
	public bool enabledInBridge;
	private vp_FPSController pController;
	public bool nuke;
	public bool statusDisplay;
	private Vector3 defPos;
	private Vector3 defRot;
	public Vector3 newPos;
	public Vector3 newRot;
	public float soundVol = 1f;
	public bool distanceDisable = true;
	public bool heightDisable = true;
	public bool disableInBridge = true;
	public GameObject tempgo;
	private GameObject[] cameras;
	private bool nearCamera;
	/// <summary>
	/// Set only when the distance check turns the renderer on; the height check re-shows the
	/// renderer only while this is true.
	/// </summary>
	private bool isEnable;
	private void Awake()
	{
		UnityEngine.Object.Destroy(this);
	}
	private void FakeAwake()
	{
		this.cameras = GameObject.FindGameObjectsWithTag("TerminalCameras");
		this.defPos = base.transform.position;
		this.defRot = base.transform.eulerAngles;
		if (this.behindDoor)
		{
			// Objects behind doors use a 25-unit range instead of 100.
			this.maxDist = 25f;
		}
		if (!base.GetComponent<Renderer>())
		{
			UnityEngine.Object.Destroy(this);
			return;
		}
		if (this.tempgo == null)
		{
			// Defaults to the player root, the main camera's parent.
			this.tempgo = Camera.main.transform.parent.gameObject;
		}
		if (this.tempgo == null)
		{
			MonoBehaviour.print("cant find, destroy");
			UnityEngine.Object.Destroy(this);
			return;
		}
		this.other = this.tempgo.transform;
		this.thisRenderer = base.GetComponent<Renderer>();
		this.thisTransform = base.transform;
		// Forced on here regardless of the inspector value; enabledInBridge objects skip distance
		// culling entirely.
		this.distanceDisable = true;
		if (this.enabledInBridge)
		{
			this.distanceDisable = false;
		}
	}
	private void CheckNearCamera()
	{
		if (!this.thisRenderer || !this.thisRenderer.gameObject)
		{
			return;
		}
		for (int i = 0; i < this.cameras.Length; i++)
		{
			GameObject o = this.cameras[i];
			// 2500 is 50 squared: one enabled terminal camera within 50 units is enough to mark
			// this object near.
			if ((o.transform.position - this.thisRenderer.transform.position).sqrMagnitude < 2500f && o.GetComponent<Camera>().enabled)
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
	private void Start()
	{
		this.FakeAwake();
		// A random first delay in [0,1) spreads the one-second ticks of many instances across
		// different frames.
		base.InvokeRepeating("FakeUpdate", UnityEngine.Random.value, 1f);
		base.StartCoroutine("AddDel");
	}
	private IEnumerator AddDel()
	{
		// The yield means OnCloseNear is attached one frame after OnCamEnable.
		CamMessager.main.OnCamEnable += new CamMessager.CamMsg(this.CheckNearCamera);
		yield return null;
		CamMessager.main.OnCloseNear += new CamMessager.CamMsg(this.CameraDisabled);
		yield break;
	}
	private void Update()
	{
		// Runs every frame, so while near a camera any hide done by FakeUpdate is undone on the
		// next frame.
		if (this.nearCamera && !this.lastHalf && !this.lastHalf2)
		{
			this.thisRenderer.enabled = true;
		}
	}
	private void FakeUpdate()
	{
		// This early return skips every later check, including sound muting and status-display
		// placement.
		if ((FlyCamera.isFlying && !this.lastHalf && !this.lastHalf2) || (this.nearCamera && !this.lastHalf && !this.lastHalf2))
		{
			this.thisRenderer.enabled = true;
			return;
		}
		if (this.distanceDisable)
		{
			this.dist = (this.other.position - this.thisTransform.position).sqrMagnitude;
			// Squared values are compared; a player 60 units away gives 3600 ≤ 10000, so a hidden
			// renderer is shown.
			if (this.dist <= this.maxDist * this.maxDist && !this.thisRenderer.enabled)
			{
				this.thisRenderer.enabled = true;
				this.isEnable = true;
			}
			else if (this.dist > this.maxDist * this.maxDist && this.thisRenderer.enabled)
			{
				this.thisRenderer.enabled = false;
				this.isEnable = false;
			}
		}
		if (this.shadowCheck || this.heightDisable)
		{
			this.hDiff = Mathf.Abs(this.other.position.y - this.thisTransform.position.y);
			if (this.heightDisable)
			{
				// More than 10 units of vertical separation hides the renderer; a hidden one is
				// shown under 20 only if the distance check last enabled it.
				if (this.hDiff > 10f && this.thisRenderer.enabled)
				{
					this.thisRenderer.enabled = false;
				}
				else if (this.hDiff < 20f && !this.thisRenderer.enabled && this.isEnable)
				{
					this.thisRenderer.enabled = true;
				}
			}
		}
		if (this.lastHalf)
		{
			// lastHalf objects show only while the player's x is below -265; once shown, the rest
			// of FakeUpdate is skipped.
			if (this.other.position.x < -265f && !this.thisRenderer.enabled)
			{
				this.thisRenderer.enabled = true;
			}
			else if (this.other.position.x > -265f && this.thisRenderer.enabled)
			{
				this.thisRenderer.enabled = false;
			}
			if (this.thisRenderer.enabled)
			{
				return;
			}
			// These lastHalf2 checks are reached only when lastHalf is also set and the renderer
			// is still hidden.
			if (this.lastHalf2 && this.other.position.z < 14f && this.other.position.x < -88f && this.other.position.y > 20f && !this.thisRenderer.enabled)
			{
				this.thisRenderer.enabled = true;
			}
			else if (this.lastHalf2 && this.other.position.z > 14f && this.other.position.x > -88f && this.thisRenderer.enabled)
			{
				this.thisRenderer.enabled = false;
			}
		}
		if (this.bottomPiece)
		{
			if (this.other.position.y < 10f && !this.thisRenderer.enabled)
			{
				this.thisRenderer.enabled = true;
			}
			else if (this.thisRenderer.enabled && this.other.position.y > 10f)
			{
				this.thisRenderer.enabled = false;
			}
		}
		if (this.disableSound)
		{
			// Volume follows Time.timeScale: soundVol at exactly 1, and 0 otherwise.
			if (Time.timeScale == 1f && base.GetComponent<AudioSource>().volume != this.soundVol)
			{
				base.GetComponent<AudioSource>().volume = this.soundVol;
			}
			else if (Time.timeScale != 1f && base.GetComponent<AudioSource>().volume != 0f)
			{
				base.GetComponent<AudioSource>().volume = 0f;
			}
		}
		if (this.disableInBridge)
		{
			if (this.statusDisplay)
			{
				// Status displays are not toggled; they move between their starting pose and
				// newPos/newRot depending on the player's side of x -265, and then the tick ends.
				if (this.other.position.x > -265f)
				{
					this.thisTransform.position = this.defPos;
					this.thisTransform.eulerAngles = this.defRot;
				}
				else
				{
					this.thisTransform.position = this.newPos;
					this.thisTransform.eulerAngles = this.newRot;
				}
				return;
			}
			if (this.other.position.x < -265f && this.thisRenderer.enabled)
			{
				this.thisRenderer.enabled = false;
			}
		}
		if (this.enabledInBridge && this.other.position.x < -265f && !this.thisRenderer.enabled)
		{
			this.thisRenderer.enabled = true;
		}
		// Final override: lastHalf objects are shown whenever the player's z is below -20.
		if (this.lastHalf && !this.thisRenderer.enabled && this.other.position.z < -20f)
		{
			this.thisRenderer.enabled = true;
		}
	}
}
