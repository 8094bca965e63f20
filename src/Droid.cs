/*
 * Controls a robot whose NavMeshAgent sits on its parent object. Each frame it casts a sight ray
 * from its eye and updates `canSee`. It then runs the current state (Idle, Return, Attacking,
 * Searching) and sets agent speed, movement audio and the animator Speed parameter. Spotting the
 * player, or a call to Attack, goes through GotHit into Attacking. DoAttack chases the player and,
 * within destructRange at speed 5 or more, starts BlowUp2, which deals 20 damage to the robot's
 * own Life. Resume, a blackout, or the player's dontHit flag sends it back toward home.
 */
using System;
using System.Collections;
using UnityEngine;
public class Droid : MonoBehaviour
{
	public enum state
	{
		Idle,
		Return,
		Attacking,
		Searching
	}
	public NavMeshAgent nav;
	private Animator anim;
	private Transform player;
	private float dist;
	private float animSpeed;
	private bool hasSeen;
	public float maxDist = 15f;
	private Transform cent;
	private float idleTime;
	/// <summary>
	/// Compared against squared distance: 3.5 means 12.25, and fancy robots use 2 (4).
	/// </summary>
	private float destructRange = 3.5f;
	private float moveSpeed = 2f;
	public float secondsToReturn = 5f;
	public float sightRange = 10f;
	private Vector3 homePos;
	private Quaternion homeRot;
	/// <summary>
	/// Cleared on the first sighting so the bark and GotHit fire once per chase; ReturnHome sets it
	/// again.
	/// </summary>
	private bool hasntSeen = true;
	private Transform eye;
	private RaycastHit hit;
	public bool fancy;
	private bool canSee;
	private Life playerLife;
	private bool canBlow;
	public Droid.state status;
	public AudioClip idleSound;
	public AudioClip[] barks;
	public AudioSource myAudio;
	public AudioSource myAudio2;
	public AudioClip bloop;
	private Vector3 _realHomePos;
	private Vector3 defaultLocalPos;
	public AudioClip[] sounds;
	public bool debugRobot;
	private bool isHit;
	private bool isBlowing;
	public AudioClip blowUpSound;
	private bool isSearching;
	private void Awake()
	{
		if (this.homePos == Vector3.zero)
		{
			this.homePos = base.transform.parent.localPosition;
		}
		// Keeps the spawn point even after ReturnHome picks new wander targets for homePos.
		this._realHomePos = base.transform.parent.localPosition;
		this.homeRot = base.transform.parent.rotation;
	}
	private void Start()
	{
		this.nav = base.transform.GetComponentInParent<NavMeshAgent>();
		this.player = Camera.main.transform.parent.transform.FindChild("Target");
		this.playerLife = Camera.main.GetComponentInParent<Life>();
		this.eye = base.transform.FindChild("Head").FindChild("Eye");
		this.anim = base.GetComponent<Animator>();
		if (this.fancy)
		{
			this.destructRange = 2f;
		}
		this.myAudio = base.GetComponent<AudioSource>();
		this.myAudio2 = base.transform.FindChild("Head").GetComponent<AudioSource>();
		this.defaultLocalPos = base.transform.localPosition;
	}
	private void Resume()
	{
		this.status = Droid.state.Return;
	}
	private void Update()
	{
		if (this.playerLife.isBlack)
		{
			this.status = Droid.state.Return;
			// During a blackout the parent snaps straight back to its spawn point and any pending
			// blow-up is cancelled.
			base.transform.parent.localPosition = this._realHomePos;
			this.isBlowing = false;
			return;
		}
		if (this.isBlowing)
		{
			// While primed the robot jitters up to 0.1 units around its default local position,
			// keeping its height. It turns only about its vertical axis to face the player.
			Vector3 shakePos = this.defaultLocalPos + UnityEngine.Random.insideUnitSphere * 0.1f;
			shakePos.y = this.defaultLocalPos.y;
			base.transform.localPosition = shakePos;
			Vector3 heightOffset = this.player.position - base.transform.position;
			heightOffset.x = (heightOffset.z = 0f);
			base.transform.LookAt(this.player.position - heightOffset);
		}
		if (this.playerLife.dontHit)
		{
			this.isBlowing = false;
			this.status = Droid.state.Return;
		}
		// The sight ray ignores layers 2 and 9 and reaches sightRange units along the eye's
		// forward.
		if (!this.playerLife.dontHit && Physics.Raycast(this.eye.position, this.eye.forward, out this.hit, this.sightRange, LayerMaskHelper.EverythingBut(new int[]
		{
			2,
			9
		})))
		{
			// A hit on DetectCol counts only when the player is already seen, which keeps sight
			// during a chase.
			if (this.hit.transform.name == "_Player" || (this.hit.transform.name == "DetectCol" && this.canSee))
			{
				// On difficulty 0 sight never starts an attack.
				if (!this.canSee && OptionsMenu.difficulty != 0 && this.hasntSeen)
				{
					this.hasntSeen = false;
					if (!this.isBlowing && !this.myAudio2.isPlaying)
					{
						this.myAudio2.clip = this.barks[UnityEngine.Random.Range(0, this.barks.Length)];
						this.myAudio2.Play();
						this.myAudio.PlayOneShit(this.bloop, AudioListener.volume, -0.45f);
					}
					this.GotHit();
				}
				this.canSee = true;
			}
			else
			{
				this.canSee = false;
			}
		}
		else
		{
			this.canSee = false;
		}
		if (this.playerLife.dontHit)
		{
			this.canSee = false;
		}
		switch (this.status)
		{
		case Droid.state.Idle:
			this.Idle();
			break;
		case Droid.state.Return:
			this.ReturnHome();
			break;
		case Droid.state.Attacking:
			this.DoAttack();
			break;
		case Droid.state.Searching:
			this.Search();
			break;
		}
		// idleTime counts seconds the agent stands still, capped at secondsToReturn. For fancy
		// robots a full stall ends an attack, and one idle second during Return switches to Idle.
		if (this.nav.velocity.magnitude <= 0f)
		{
			this.idleTime += 1f * Time.deltaTime;
		}
		else
		{
			this.idleTime = 0f;
		}
		this.idleTime = Mathf.Clamp(this.idleTime, 0f, this.secondsToReturn);
		if (this.fancy)
		{
			if (this.idleTime >= this.secondsToReturn && this.status == Droid.state.Attacking)
			{
				this.idleTime = 0f;
				this.status = Droid.state.Return;
			}
			if (this.idleTime >= 1f && this.status == Droid.state.Return)
			{
				this.status = Droid.state.Idle;
			}
		}
		// A stopped agent restarts from speed 0 and gains moveSpeed/2 per second up to moveSpeed;
		// with moveSpeed 10, full speed takes 2 seconds.
		if (this.nav.velocity.magnitude <= 0f)
		{
			this.nav.speed = 0f;
		}
		if (this.fancy)
		{
			this.moveSpeed = Mathf.Clamp(this.moveSpeed, 0f, 3f);
		}
		this.nav.speed += this.moveSpeed / 2f * Time.deltaTime;
		this.nav.speed = Mathf.Clamp(this.nav.speed, 0f, this.moveSpeed);
		// Velocity / 10, clamped to 0..2; a velocity above 5 (0.5) starts the movement loop on
		// myAudio.
		this.animSpeed = this.nav.velocity.magnitude / 10f;
		this.animSpeed = Mathf.Clamp(this.animSpeed, 0f, 2f);
		if ((this.animSpeed > 0.5f && !this.myAudio.isPlaying) || (this.isBlowing && !this.myAudio.isPlaying))
		{
			this.myAudio.Play();
		}
		else if (this.animSpeed < 0.5f && this.myAudio.isPlaying && !this.isBlowing)
		{
			this.myAudio.Stop();
		}
		if (this.status == Droid.state.Attacking && this.isBlowing)
		{
			// Keeps a minimal animation speed while primed to explode.
			this.animSpeed = Mathf.Clamp(this.animSpeed, 0.011f, 2f);
		}
		this.anim.SetFloat("Speed", this.animSpeed);
	}
	private void GotHit()
	{
		// Widens the parent source's audible range while hunting; ReturnHome sets it back to 25.
		base.transform.parent.GetComponent<AudioSource>().maxDistance = 150f;
		if (!this.isBlowing && this.status != Droid.state.Attacking && !this.myAudio2.isPlaying)
		{
			this.myAudio2.clip = this.barks[UnityEngine.Random.Range(0, this.barks.Length)];
			this.myAudio2.Play();
			this.myAudio.PlayOneShit(this.bloop, AudioListener.volume, -0.45f);
		}
		base.transform.parent.GetComponent<AudioSource>().Stop();
		this.idleTime = 0f;
		this.status = Droid.state.Attacking;
		this.isSearching = false;
	}
	private void TurnOffHit()
	{
		this.isHit = false;
	}
	private void PlayFootstepSound()
	{
		int index = UnityEngine.Random.Range(0, this.sounds.Length);
		base.transform.parent.GetComponent<AudioSource>().clip = this.sounds[index];
		base.transform.parent.GetComponent<AudioSource>().Play();
	}
	private void PlayIdleSound()
	{
		if (this.debugRobot)
		{
			MonoBehaviour.print("Playing idle sound");
		}
		if (this.isBlowing)
		{
			return;
		}
		base.transform.parent.GetComponent<AudioSource>().clip = this.idleSound;
		base.transform.parent.GetComponent<AudioSource>().Play();
	}
	private void Attack()
	{
		this.GotHit();
		this.isSearching = false;
	}
	private void Idle()
	{
		base.transform.parent.rotation = Quaternion.Lerp(base.transform.parent.rotation, this.homeRot, 1f * Time.deltaTime);
	}
	private void DoAttack()
	{
		this.isSearching = false;
		if (!this.hasSeen)
		{
			base.StartCoroutine("StartSlow");
		}
		// The != 2 guard leaves StartSlow's slow first frame alone; afterward the speed follows
		// difficulty: 5, 10 or 15.
		if (Options.difficulty <= 0f && this.moveSpeed != 2f)
		{
			this.moveSpeed = 5f;
		}
		else if (Options.difficulty == 1f && this.moveSpeed != 2f)
		{
			this.moveSpeed = 10f;
		}
		else if (Options.difficulty == 2f && this.moveSpeed != 2f)
		{
			this.moveSpeed = 15f;
		}
		// Targets a random point within one unit of the player, at the player's height.
		Vector3 chasePos = this.player.position + UnityEngine.Random.insideUnitSphere;
		chasePos.y = this.player.position.y;
		this.nav.destination = chasePos;
		this.dist = (base.transform.position - this.player.position).sqrMagnitude;
		this.eye.LookAt(this.player);
		if (this.dist <= this.destructRange * this.destructRange || (this.dist <= this.destructRange * this.destructRange && this.canBlow && this.canSee))
		{
			// Needs moveSpeed of at least 5, so the slow first frame of an attack cannot prime the
			// robot.
			if (!this.isBlowing && this.moveSpeed >= 5f)
			{
				this.isBlowing = true;
				this.myAudio2.clip = this.blowUpSound;
				this.myAudio2.Play();
				base.GetComponent<Life>().isDeadly = true;
				base.StartCoroutine("BlowUp2");
			}
		}
	}
	private void BlowUp()
	{
		base.GetComponent<Life>().TakeHit(20f);
	}
	private IEnumerator BlowUp2()
	{
		float blowuptime = 2f;
		// Two-second fuse, then waits each frame until the player is inside destructRange. If
		// isBlowing was cleared meanwhile, by a blackout or dontHit, no damage is dealt.
		while (blowuptime > 0f)
		{
			blowuptime -= 1f * Time.deltaTime;
			yield return null;
		}
		yield return null;
		while (this.dist >= this.destructRange * this.destructRange && this.isBlowing)
		{
			this.dist = (base.transform.position - this.player.position).sqrMagnitude;
			yield return null;
		}
		if (this.isBlowing)
		{
			base.GetComponent<Life>().TakeHit(20f);
		}
		yield break;
	}
	private void ReturnHome()
	{
		this.hasSeen = false;
		this.hasntSeen = true;
		base.transform.parent.GetComponent<AudioSource>().maxDistance = 25f;
		this.moveSpeed = 2f;
		this.animSpeed = 0.011f;
		this.nav.destination = this.homePos;
		// After standing still for secondsToReturn, picks a new wander target within 25 units at
		// its current height.
		if (this.nav.velocity.magnitude <= 0f && this.idleTime >= this.secondsToReturn)
		{
			this.homePos = base.transform.position + UnityEngine.Random.insideUnitSphere * 25f;
			this.homePos.y = base.transform.position.y;
		}
	}
	private void Search()
	{
		if (!this.isSearching)
		{
			this.isSearching = true;
			// The destination is set once per search, to where the player was when searching
			// began.
			this.nav.destination = this.player.position;
		}
		this.moveSpeed = 2f;
		this.animSpeed = 0.011f;
	}
	private IEnumerator StartSlow()
	{
		// hasSeen stops DoAttack from restarting this coroutine every frame; canBlow follows one
		// frame later.
		this.hasSeen = true;
		this.moveSpeed = 2f;
		yield return null;
		this.canBlow = true;
		if (Options.difficulty <= 0f)
		{
			this.moveSpeed = 5f;
		}
		else if (Options.difficulty == 1f)
		{
			this.moveSpeed = 10f;
		}
		else if (Options.difficulty == 2f)
		{
			this.moveSpeed = 15f;
		}
		yield break;
	}
}
