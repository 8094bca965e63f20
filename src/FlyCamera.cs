/*
 * Free-flying camera controlled by the static isFlying flag. Start turns flying on in every level
 * except Subway, and Insert toggles it while InterAction.isBug is set. Entering flight deactivates
 * the player and places this camera 2 units above it. Leaving flight drops the player 1 unit above
 * the ground found by a downward raycast, or at the camera if nothing lies within 200 units. While
 * flying, the mouse steers and WASD moves.
 */
using UnityEngine;

public class FlyCamera : MonoBehaviour
{
    public static bool isFlying =  false;

    public GameObject player;

    public Camera childCam;

    private void Start()
    {
        GetComponent<Camera>().clearFlags = CameraClearFlags.Skybox;
        GetComponent<Camera>().cullingMask = LayerMaskHelper.EverythingBut(31);
        // Flying starts on in any level whose name is not Subway.
        if (Application.loadedLevelName != "Subway" | Application.loadedLevelName == "ThirdDoor")
        {
            isFlying = true;
            AudioListener.volume = 1;
        }
    }

    public float mainSpeed = 10;
    float totalRun = 1.0f;

    // Mouse-related stuff
    public float sensitivityX = 4f;
    public float sensitivityY = 4f;

    public float minimumX = -360f;
    public float maximumX = 360f;

    public float minimumY = -90f;
    public float maximumY = 90f;

    float rotationY = 0f;

    Vector3 newpos;

    void Update()
    {

        if (Input.GetKeyDown(KeyCode.Insert) & InterAction.isBug)
        {
            isFlying = !isFlying;
        }
       
        // The camera's enabled state marks the current mode, so each switch runs once when
        // isFlying changes.
        if (isFlying && !GetComponent<Camera>().enabled)
        {
            player.SetActive(false);
            newpos = player.transform.position;
            newpos.y += 2;
            transform.position = newpos;
            GetComponent<AudioListener>().enabled = true;
            GetComponent<Camera>().enabled = true;
        }

        else if(!isFlying && GetComponent<Camera>().enabled)
        {
            RaycastHit hit;
            if (Physics.Raycast(transform.position, -Vector3.up, out hit, 200))
            {
                newpos = hit.point;
                newpos.y ++;
                player.transform.position = newpos;
            }
            else
            {
                player.transform.position = transform.position;
            }
            
            player.SetActive(true);
            GetComponent<AudioListener>().enabled = false;
            GetComponent<Camera>().enabled = false;
        }

        if (!isFlying)
        {
            return;
        }

        float rotationX = transform.localEulerAngles.y + Input.GetAxis("Mouse X") * sensitivityX;

        rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
        // Pitch accumulates in rotationY and is clamped between minimumY and maximumY; yaw is read
        // back from the transform and is not clamped.
        rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);

        transform.localEulerAngles = new Vector3(-rotationY, rotationX, 0);

        //keyboard

        Vector3 p = GetBaseInput();
        if (Input.GetKey(KeyCode.LeftShift))
        {
            totalRun = Mathf.Clamp(totalRun * 0.5f, 1f, 1000f);
            // Shift multiplies speed by 10; with mainSpeed 10 that is 100 units per second along
            // each pressed axis.
            p = p * mainSpeed * 10;
        }
        else
        {
            totalRun = Mathf.Clamp(totalRun * 0.5f, 1f, 1000f);
            p = p * mainSpeed;
        }

        p = p * Time.deltaTime;
        Vector3 newPosition = transform.position;
        // Translate moves in local space, so with Space held the old height is restored and only x
        // and z change.
        if (Input.GetKey(KeyCode.Space))
        { //If player wants to move on X and Z axis only
            transform.Translate(p);
            newPosition.x = transform.position.x;
            newPosition.z = transform.position.z;
            transform.position = newPosition;
        }
        else
        {
            // Without Space, forward follows the camera's pitch, so looking down moves the camera
            // downward.
            transform.Translate(p);
        }
    }

    /// <summary>
    /// Each key adds a unit step, so opposite keys cancel, and a diagonal has length about 1.41 and
    /// moves faster.
    /// </summary>
    private Vector3 GetBaseInput()
    { //returns the basic values, if it's 0 than it's not active.
        Vector3 p_Velocity = new Vector3();
        if (Input.GetKey (KeyCode.W))
        {
            p_Velocity += new Vector3(0, 0, 1);
        }
        if (Input.GetKey(KeyCode.S))
        {
            p_Velocity += new Vector3(0, 0, -1);
        }
        if (Input.GetKey(KeyCode.A))
        {
            p_Velocity += new Vector3(-1, 0, 0);
        }
        if (Input.GetKey(KeyCode.D))
        {
            p_Velocity += new Vector3(1, 0, 0);
        }
        return p_Velocity;
    }



    
}
