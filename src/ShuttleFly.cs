/*
 * Drives the opening shuttle ride to the dock, or jumps to its end state on a save. Start either
 * snaps to mover[1].toPos and calls DoArrival after 0.6 s, or parents the player under the shuttle
 * and starts mover[0]. Update watches local z, opening the first gate past -90; past -34.41 it
 * halts the shuttle and uses Invoke to schedule the gate swap and the announcement. OpenSecond
 * restarts the shuttle and schedules CloseGate, which disables this component.
 */
using UnityEngine;
using System.Collections;

public class ShuttleFly : MonoBehaviour
{
	Vector3 newPosition;
	public GameObject gate;
	public AudioSource radio;
	public GameObject shuttle;
	int tempSave;
    public MoveRotateScale[] mover;
    Light[] lights;
    public LightManager lightm;
    bool skip;
	public Transform star;
    public AudioSource[] gateSound;
    public AudioClip[] gSounds;
    public InterAction action;
    public AudioSource shuttleSound;
    public Light bulb;
	bool didOpen;
	bool didOpen2;
	
    // Use this for initialization
    void Awake()
    {
		sun.enabled = true;
    }
	
    IEnumerator Start()
    {
        // Only child lights that are active at Start are collected, and both paths change the
        // white spot lights among them.
        lights = GetComponentsInChildren<Light>();
        // Read on both paths, so mover[1] must be assigned; its toPos is the docked position.
        newPosition = mover[1].toPos;
        
        tempSave = PlayerPrefs.GetInt("HasSaved");
        if (tempSave == 1)
        {
            mover[0].enabled = false;
            mover[1].enabled = false;
             transform.localPosition = newPosition;
             skip = true;
			 sun.gameObject.SetActive(false);
        }
       
			yield return new WaitForSeconds(0.6f);
			
		if (tempSave == 1)
        {
            DoArrival();
            mover[0].enabled = false;
            mover[1].enabled = false;
            // BusDoor runs only if nothing disabled this component during the wait.
            if (enabled)
            {
                action.BusDoor();
            }
            transform.localPosition = newPosition;
            // Unparents the player so it no longer moves with the shuttle.
            Camera.main.transform.parent.parent = null;
            foreach (Light l in lights)
            {
                if (l.type == LightType.Spot && l.color == Color.white)
                {
                    l.range = 18f;
                    l.intensity = l.intensity / 2f;
                    l.enabled = false;
                }
            }
            shuttle.GetComponent<MeshRenderer>().materials[7].color = Color.black;
            enabled = false;
        }
        else
        {
            bulb.enabled = false;
            shuttleSound.Play();
            // Parenting the player under the shuttle carries it along the ride.
            Camera.main.transform.parent.parent = transform;
            Camera.main.cullingMask = LayerMaskHelper.EverythingBut(31, 11, 25, 22, 8);
            mover[0].enabled = true;
            mover[0].move = true;
			
            foreach (Light l in lights)
            {
                if (l.type == LightType.Spot && l.color == Color.white)
                {
                    l.range = 28f;
                }
            }

        }
    }

    // Update is called once per frame
    void Update()
    {
        // With isBug set, keypad keys 0 to 3 open or close the two gates by hand.
        if(InterAction.isBug == true)
        {
            if(Input.GetKeyDown(KeyCode.Keypad0))
            {
                gate.GetComponent<Animation>()["GateOpen"].speed = 1f;
                gate.GetComponent<Animation>().Play("GateOpen");
                gateSound[0].PlayOneShit(gSounds[0],AudioListener.volume, 0f);
            }
            if (Input.GetKeyDown(KeyCode.Keypad1))
            {
                gate.GetComponent<Animation>()["GateOpen2"].speed = 1f;
                gate.GetComponent<Animation>().Play("GateOpen2");
                gateSound[1].PlayOneShit(gSounds[0], AudioListener.volume, 0f);
            }
            if (Input.GetKeyDown(KeyCode.Keypad2))
            {
                CloseFirst();
            }
            if (Input.GetKeyDown(KeyCode.Keypad3))
            {
                gate.GetComponent<Animation>().Play("GateClose2");
                gateSound[1].PlayOneShit(gSounds[1], AudioListener.volume, 0f);
                
            }
        }

        
        // skip is set only on the saved path, so the sequence below never runs then, although the
        // keypad keys above still work.
        if (skip)
        {
            return;
        }
	// z grows during the ride, so the -90 check fires first. Measured from this frame: CloseFirst
	// runs at 1 s, OpenSecond at 3 s, GoMove at 4 s, the dock sound at 10 s and CloseGate at 15 s.
	if (transform.localPosition.z > -34.41f && didOpen2 == false)
	{
		didOpen2 = true;
		mover[0].enabled = false;
		Invoke("OpenSecond", 3f);
		Invoke("CloseFirst", 1f);
		Invoke("PlayDockSound", 10f);
	}
	
	if (transform.localPosition.z > -90f && didOpen == false)
	{
		didOpen = true;
		gateSound[0].clip = gSounds[0];
        gateSound[0].Play();
		gate.GetComponent<Animation>()["GateOpen"].speed = 1f;
        gate.GetComponent<Animation>().Play("GateOpen");
	}
   
   
    }
	
	void PlayDockSound()
	{
		// Broadcasts SpeakerMessage with argument 0 to LoudSpeaker.main and its children.
		LoudSpeaker.main.BroadcastMessage("SpeakerMessage", 0, SendMessageOptions.DontRequireReceiver);
	
	}
	
    void CloseGate()
    {
        gate.GetComponent<Animation>().Play("GateClose2");
        gateSound[1].clip = gSounds[1];
        gateSound[1].Play();
        this.enabled = false;
    }
	
    void GoMove()
    {
		mover[0].enabled = true;
	
		Invoke("Flick", 2f);
    }

	void Flick()
	{
		lightm.StartFlicker();
	}
	
    /// <summary>
    /// Plays GateOpen backwards from its last frame; at speed -1 from time 0 it would end at once.
    /// It also fades out the sun.
    /// </summary>
    void CloseFirst()
    {

		StartCoroutine("TurnOffSun");
        gate.GetComponent<Animation>()["GateOpen"].speed = -1f;
        gate.GetComponent<Animation>()["GateOpen"].time = gate.GetComponent<Animation>()["GateOpen"].length;
        

       
        gate.GetComponent<Animation>().Play("GateOpen");
        gateSound[0].clip = gSounds[1];
        gateSound[0].Play();
    }
	
	IEnumerator TurnOffSun()
	{
		// At 0.33 per second, a sun of intensity 1 fades in about 3 s before its object is
		// deactivated.
		while(sun.intensity > 0f)
		{
			sun.intensity -= 0.33f * Time.deltaTime;
			yield return null;
		}
		sun.gameObject.SetActive(false);
		
		yield break;
	}
	
    void OpenSecond()
    {
        gate.GetComponent<Animation>()["GateOpen2"].speed = 1f;
        gate.GetComponent<Animation>().Play("GateOpen2");
        gateSound[1].clip = gSounds[0];
        gateSound[1].Play();
        // This speed takes effect when GoMove re-enables mover[0] a second later.
        mover[0].speed = 6f;

        Invoke("GoMove", 1f);
        Invoke("CloseGate", 12f);
    }
	public Light sun;
	public Renderer dock;
	public Light docklight;

	/// <summary>
	/// Applies the docked state. The culling mask drops 8 from the ride's list, white spot lights
	/// are halved and switched off, and gate audio is disabled. The shuttle mesh needs at least
	/// eight materials.
	/// </summary>
	public void DoArrival()
	{
		dock.material.color = Color.green;
		docklight.color = Color.green;
		star.localScale = new Vector3(120f, 120f, 120f);
		 shuttle.name = "_Shuttle_";
		 Camera.main.cullingMask = LayerMaskHelper.EverythingBut(31, 11, 25, 22);
		 
		  foreach (Light l in lights)
		 {
			 if (l.type == LightType.Spot && l.color == Color.white)
			 {
			  l.range = 18f;
			  l.intensity = l.intensity / 2f;
			  l.enabled = false;
			 }
		 }
		shuttle.GetComponent<MeshRenderer>().materials[7].color = Color.black;
		gateSound[0].enabled = false;
		gateSound[1].enabled = false;
	}
}
