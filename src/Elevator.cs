/*
 * Moves the player up or down a shaft after they enter its trigger. OnTriggerEnter sets busy and
 * doFloat, shrinks the player's capsule and marks the controller as floating. Update then drives
 * the controller's gravity and upward movement each frame until the player passes maxY (up) or
 * minY (down). At that point it restores gravity, sets the radius back to 0.5 and stops the
 * controller. Engine audio fades in while busy and out when idle. An optional ghost is shown and
 * moved on timers during the first ride, and a PlayerPrefs key named myName records that ride.
 */
using UnityEngine;

public class Elevator : MonoBehaviour {

public float fallSpeed = 0.004f;
public float maxY = 19.5f;
public float grav = 0.2f;
public float minY = 2f;
public GameObject player;
/// <summary>
/// True for the length of a ride: set on trigger entry, and cleared at maxY, at minY or by
/// TurnOffElevator.
/// </summary>
protected bool doFloat = false;
private vp_FPSController pController;
public bool up;
public bool down;
public vp_FPSPlayer fps;
public bool busy;
private CharacterController pc;
public GameObject ghost;
/// <summary>
/// Limits the ghost sequence to one run; Start also sets it when a saved game has already recorded
/// this elevator.
/// </summary>
private bool didGhost;
public float ghostTime = 5;
public float ghostDie = 7;
public bool doAngle = true;
public GameObject eyeWhite;
public string myName;
public Collider subway;
public bool engineAudioOff;
public bool engineAudioOn;
private float enterTime;

	// Use this for initialization
	void Start ()
	{
	    // Assumes the main camera is a child of the player object; the player's controller
	    // components are cached here for Update and the trigger.
	    player = Camera.main.transform.parent.gameObject;
	    pController = player.GetComponent<vp_FPSController>();
	    fps = player.GetComponent<vp_FPSPlayer>();
	    pc = player.GetComponent<CharacterController>();

        if (myName.Length > 0)
        {
            // The ghost is skipped only when a save exists and this elevator's key is 1; otherwise
            // the key is reset to 0.
            if(PlayerPrefs.GetInt("HasSaved") == 1 && PlayerPrefs.GetInt(myName) == 1)
            {
                didGhost = true;
                ghost = null;
            }

            else if (myName.Length > 0)
            {
                PlayerPrefs.SetInt(myName, 0);
            }
        }
	}
	
	// Update is called once per frame
	void Update ()
	{
	    if (!busy)
	    {
	        // While idle, a ghost whose sequence has already run is destroyed and eyeWhite is
	        // spawned, but only when doAngle is off.
	        if (ghost && didGhost && !doAngle)
	        {
	            Destroy(ghost);
                Instantiate(eyeWhite);
	        }

            if (GetComponent<AudioSource>().isPlaying)
            {
                // Idle fade runs at 0.325 per second, so from the ridden volume of 0.4 the sound
                // stops after about 1.2 seconds.
                GetComponent<AudioSource>().volume -= 0.325f*Time.deltaTime;
                if (GetComponent<AudioSource>().volume <= 0)
                {
                    GetComponent<AudioSource>().Stop();
                }
            }
            
        }

	    else
	    {
	        // While riding, volume climbs by 1 per second until it reaches at least 0.4.
	        if (GetComponent<AudioSource>().volume < 0.4)
	        {
                GetComponent<AudioSource>().volume += 1f * Time.deltaTime;
	        }
	    }

	    if (!busy)
	    {
	        return;
	    }

	    if (ghost && !didGhost)
	    {
	        // The ghost only starts while the player's yaw is above 270 or below 90 degrees, a
	        // half-turn centred on 0, unless doAngle is off.
	        if (player.transform.eulerAngles.y > 270 || player.transform.eulerAngles.y < 90 || !doAngle)
	        {
	            // The renderer is shown after 1 second and movement starts after ghostTime; the
	            // ghost itself is destroyed after ghostDie.
	            Invoke("MoveGhost", ghostTime);
	            Invoke("TurnGhost", 1f);
	            didGhost = true;
                Destroy(ghost, ghostDie);
	        }
            
	    }

        if (down)
        {
            fps.isRunning = false;
            if (doFloat)
            {
                // Descent uses the small fallSpeed gravity so the player sinks slowly; the fps
                // flags are reapplied every frame.
                pController.PhysicsGravityModifier = fallSpeed;
                fps.fireGuage = 0;
                fps.turnOff = true;
                fps.isup = -2;
            }
            // Below minY the descent ends, unless the controller is still flagged to move up.
            if (player.transform.position.y < minY && doFloat && !pController.m_MoveUp)
            {
                doFloat = false;
                fps.fireGuage = 0;
                fps.turnOff = false;
            }

            // Release restores gravity and the 0.5 capsule radius; with busy false, later frames
            // only run the audio fade.
            if (!doFloat)
            {
                pController.PhysicsGravityModifier = grav;
                pc.radius = .5f;
                pController.floating = false;
                pController.Stop();
                busy = false;
            }
        }

        if (up)
        {
            fps.isRunning = false;
            // This check runs before the doFloat block, so the frame that passes maxY already
            // releases the player.
            if (player.transform.position.y > maxY)
            {
                doFloat = false;
                fps.fireGuage = 0;
                fps.turnOff = false;
                

            }
            if (doFloat)
            {
                fps.fireGuage = 0;
                // Ascent lifts the player by setting m_MoveUp with zero gravity.
                pController.m_MoveUp = true;
                pController.PhysicsGravityModifier = 0;
                fps.turnOff = true;
                fps.isup = -2;
            }
            
            // Gravity returns to grav only if the ascent had set it to zero.
            if(!doFloat && pController.PhysicsGravityModifier == 0)
            {
                pController.m_MoveUp = false;
                pController.PhysicsGravityModifier = grav;
            }

            if(!doFloat)
            { 
                pController.m_MoveUp = false;
                pc.radius = .5f;
                pController.floating = false;
                pController.Stop();
                busy = false;
            }
        }

	}

    void OnTriggerEnter(Collider other)
    {
        // Only objects named _Player or Debug start a ride.
        if (other.transform.name == "_Player" || other.transform.name == "Debug")
        {
            enterTime = Time.time;
            if (engineAudioOn)
            {
                fps.engineSounds.transform.parent.SendMessage("DelayTurnOn");
            }

            if (engineAudioOff)
            {
                fps.engineSounds.transform.parent.SendMessage("DelayTurnOff");
            }

            // Zoom, run, crouch and lean are cancelled, and the capsule shrinks to a radius of 0.1
            // while floating.
            doFloat = true;
            fps.fireGuage = 0;
            fps.SetState("Zoom", false);
            fps.isRunning = false;
            fps.SetState("Run", false);
            fps.SetState("Crouch", false);
            fps.SetState("Lean", false);
            fps.SetState("LeanRight", false);
            pc.radius = .1f;
            pController.floating = true;
            busy = true;

            if (!GetComponent<AudioSource>().isPlaying)
            {
                GetComponent<AudioSource>().Play();
            }

            if (myName.Length > 0)
            {
                // Lets Start skip this elevator's ghost after a saved game is loaded.
                PlayerPrefs.SetInt(myName, 1);
            }

            if(down)
            {
                // A down ride that is still busy 5 seconds after entry is released by
                // TurnOffElevator, whatever the player's height.
                Invoke("TurnOffElevator", 5f);
            }
        }
    }

    /// <summary>
    /// Forces the same release as Update for whichever direction is set; it does nothing once busy
    /// is false.
    /// </summary>
    void TurnOffElevator()
    {
		if (up && busy)
        {
            pController.m_MoveUp = false;
            pc.radius = .5f;
            pController.floating = false;
            pController.Stop();
            busy = false;
            doFloat = false;
            fps.fireGuage = 0;
            fps.turnOff = false;
        }

        if (down && busy)
        {
            pController.PhysicsGravityModifier = grav;
            pc.radius = .5f;
            pController.floating = false;
            pController.Stop();
            busy = false;
            doFloat = false;
            fps.fireGuage = 0;
            fps.turnOff = false;
        }
    }

    void MoveGhost()
    {
        // GetComponentInChildren also searches the ghost object itself.
        if (ghost && ghost.GetComponentInChildren<MoveRotateScale>())
        {
            ghost.GetComponentInChildren<MoveRotateScale>().enabled = true;
            ghost.GetComponentInChildren<MoveRotateScale>().move = true;
        }
    }

    void TurnGhost()
    {
        if (ghost)
        {
            ghost.GetComponent<Renderer>().enabled = true;
        }
    }
}
