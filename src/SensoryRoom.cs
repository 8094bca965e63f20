/*
 * Drives a room's look and sound from roomState, which Update applies every frame: wall, floor and
 * grate colours ease toward palette entries, and each state switches on at most one mover and one
 * room sound, plus either the rain and flare lights or lightThing. Awake starts in state 4, and a
 * timer forces state -1 once the player is farther than maxDist from lightThing; the keypad keys
 * step the state while InterAction.isBug is set.
 */
using UnityEngine;

public class SensoryRoom : MonoBehaviour {
    /// <summary>
    /// Only -1, 1, 2, 3 and 4 have a branch in Update; any other value leaves everything as it was
    /// last set.
    /// </summary>
    public int roomState;

    public Material wallMat;

    public Material floorMat;

    /// <summary>
    /// Needs at least ten entries, since state 3 reads index 9.
    /// </summary>
    public Color[] wallColors;

    public float speed = 2;

    public GameObject rain;

    public Renderer grate;

    public GameObject lightThing;
    public Transform player;

    float dist;
    public float maxDist = 16;

    public Transform chair;

    public GameObject flareLights;

    public Transform lounge;

    public AudioSource snd;

    //day stuff
    public GameObject dayStuff;
    /// <summary>
    /// States 1, 3 and 2 run movers 0, 1 and 2 in turn; the other states stop all three.
    /// </summary>
    public MoveRotateScale[] movers;

    public AudioSource[] rmSnd;

    void Awake()
    {
        roomState = 4;

        // The distance is checked every 2 s from 1 s after load, not every frame.
        InvokeRepeating("CheckDist", 1, 2);
    }

    void CheckDist()
    {
        dist = Vector3.Distance(lightThing.transform.position, player.position);
        // Nothing in this class moves the state back off -1 except the debug keys.
        if (dist > maxDist)
        {
            roomState = -1;
        }
    }

    public void PlaySound()
    {
        snd.Play();
    }

	// Update is called once per frame
	void Update () {

        if (InterAction.isBug)
        {
            if (Input.GetKeyDown(KeyCode.KeypadPlus))
            {
                roomState++;
                snd.Play();
            }
            if (Input.GetKeyDown(KeyCode.KeypadMinus))
            {
                roomState--;
                snd.Play();
            }
        }

      

        if (roomState == -1)
        {
            // State -1 sets the colours at once, while state 4 eases toward the same three
            // entries; the rest of the two branches is the same.
            wallMat.color = wallColors[5];
            floorMat.color = wallColors[6];
            grate.material.color = wallColors[7];

            movers[0].move = false;
            movers[1].move = false;
            movers[2].move = false;

            flareLights.SetActive(false);
            rain.SetActive(false);
            lightThing.SetActive(true);

            for (int R = 0; R < rmSnd.Length; R++)
            {
                rmSnd[R].enabled = false;
            }
        }
        else if (roomState == 4)
        {
            // Lerp by speed × deltaTime covers a fixed share of the remaining gap each frame, for
            // example 4% at speed 2 and 50 fps, so colours ease in and never overshoot.
            wallMat.color = Color.Lerp(wallMat.color, wallColors[5], speed * Time.deltaTime);
            floorMat.color = Color.Lerp(floorMat.color, wallColors[6], speed * Time.deltaTime);
            grate.material.color = Color.Lerp(grate.material.color, wallColors[7], speed * Time.deltaTime);

            movers[0].move = false;
            movers[1].move = false;
            movers[2].move = false;

            flareLights.SetActive(false);
            rain.SetActive(false);
            lightThing.SetActive(true);

            for (int R = 0; R < rmSnd.Length; R++)
            {
                rmSnd[R].enabled = false;
            }

        }


        else if (roomState == 1)
        {
            wallMat.color = Color.Lerp(wallMat.color, wallColors[3], speed * Time.deltaTime);
            floorMat.color = Color.Lerp(floorMat.color, wallColors[4], speed * Time.deltaTime);
            grate.material.color = Color.Lerp(grate.material.color, Color.black, speed * Time.deltaTime);

            movers[0].move = true;
            movers[1].move = false;
            movers[2].move = false;
        


            flareLights.SetActive(true);
            rain.SetActive(true);
            lightThing.SetActive(false);

            // Enables rmSnd[0] alone; states 2 and 3 enable index 1 and index 2 the same way, so
            // rmSnd needs three entries for every state to have a sound.
            for (int R = 0; R < rmSnd.Length; R++)
            {
                if (R != 0) { rmSnd[R].enabled = false; }
                else { rmSnd[R].enabled = true; }
            }
        }
        else if (roomState == 2)
        {
            wallMat.color = Color.Lerp(wallMat.color, wallColors[1], speed * Time.deltaTime);
            floorMat.color = Color.Lerp(floorMat.color, wallColors[2], speed * Time.deltaTime);
            grate.material.color = Color.Lerp(grate.material.color, wallColors[1], speed * Time.deltaTime);

            movers[0].move = false;
            movers[1].move = false;
            movers[2].move = true;
            

            flareLights.SetActive(false);
            rain.SetActive(false);
            lightThing.SetActive(true);

            for (int R = 0; R < rmSnd.Length; R++)
            {
                if (R != 1) { rmSnd[R].enabled = false; }
                else { rmSnd[R].enabled = true; }
            }
        }
        else if (roomState == 3)
        {
            wallMat.color = Color.Lerp(wallMat.color, wallColors[9], speed * Time.deltaTime);
            floorMat.color = Color.Lerp(floorMat.color, wallColors[8], speed * Time.deltaTime);
            grate.material.color = Color.Lerp(grate.material.color, wallColors[9], speed * Time.deltaTime);

            movers[0].move = false;
            movers[1].move = true;
            movers[2].move = false;
       

            flareLights.SetActive(false);
            rain.SetActive(false);
            lightThing.SetActive(true);

            for (int R = 0; R < rmSnd.Length; R++)
            {
                if (R != 2) { rmSnd[R].enabled = false; }
                else { rmSnd[R].enabled = true; }
            }
        }
	}
}
