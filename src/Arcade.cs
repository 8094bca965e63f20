/*
 * Runs a small third-person zombie shooter shown on an arcade cabinet, either inside another scene
 * or as its own level (the Arcade and ArcadeDay levels set skip). Awake gathers scene objects,
 * spawns a tree field and shows the attract screen; while isPlaying is set, Update drives input,
 * sky colours and wave progression. Waves 1 to 5 spawn growing zombie counts, wave 6 spawns a
 * single king with kinghp hit points, and reaching wave 7 starts YouWon. Shoot hands hits to
 * KillZed, which breaks the body into debris and lowers zambiesLeft. ManDead, QuitGameOver and
 * YouWon all pass an end text to DonePlaying, which switches the camera to showing only the text
 * layer.
 */
using static cInput;
using UnityEngine;
using System.Collections;

public class Arcade : MonoBehaviour
{
    /// <summary>
    /// Cabinet controls moved to mirror the input: Joy tilts joyStick, leftButton dips on Shoot and
    /// rightButton dips while zooming.
    /// </summary>
    private Transform joyStick;
    private Transform leftButton;
    private Transform rightButton;

    /// <summary>
    /// Update runs gameplay only while this is true; DonePlaying clears it and Awake sets it in
    /// skip mode.
    /// </summary>
    public bool isPlaying;


    private GameObject manCam;
    private CharacterController controller;
    public GameObject man;
    /// <summary>
    /// defPos is the camera's starting local position; zoomPos is the same point with z set to -1,
    /// swapped in by ButtonInput while zooming.
    /// </summary>
    private Vector3 defPos;
    private Vector3 zoomPos;
    public GameObject zambiePrefab;
    public GameObject treePrefab;
    /// <summary>
    /// Ground height for every tree and zombie, taken from the man's starting y.
    /// </summary>
    private float treeY;
    private Color blueSky;
    private GlobalFog theFog;
    public TextMesh gameText;
    private Transform shotPoint;
    public GameObject muzzleFlashPrefab;
    /// <summary>
    /// Time.time before which Shoot will not fire again; canIdle likewise holds off the Idle
    /// animation after walking (0.1 s) or shooting (2 s).
    /// </summary>
    private float canShoot;
    private float canIdle;
    private LineRenderer lineRenderer;
    private GameObject treeHolder;
    private vp_FPSPlayer shooter;
    public Transform cabinet;
    private GameObject zambieHolder;
    /// <summary>
    /// Zombies still alive in the current wave: set by CountZambies from zambieHolder's child count
    /// and lowered by KillZed or Fin. Update starts the next wave once it reaches 0.
    /// </summary>
    public float zambiesLeft;
    private TextMesh statusText;
    /// <summary>
    /// Incremented by each SpawnZambies call: 1 to 5 are normal waves, 6 is the king, 7 ends the
    /// run as a win.
    /// </summary>
    public int wave;
    /// <summary>
    /// Covers the 0.25 s gap between spawning and CountZambies, so Update does not treat the
    /// still-zero zambiesLeft as a cleared wave.
    /// </summary>
    private bool isSpawning;


    public float speed = 6.0F;
    /// <summary>
    /// Turning rates are negative; ButtonInput switches rotateSpeed between fastTurn and slowTurn
    /// depending on zoom.
    /// </summary>
    private float rotateSpeed = -2F;
    public float treeRadius = 200;
    public float treeCount = 1800;
    /// <summary>
    /// Seconds between shots, so at most about 3.3 shots per second.
    /// </summary>
    private float fireRate = 0.3f;
    public float fastTurn = -3F;
    private float slowTurn = -1F;
    public float zambieCount = 100;
    public float zambieRadius = 100;

    /// <summary>
    /// Best completion time in seconds; starting at 99999 makes the first win a new best.
    /// </summary>
    private float highScore = 99999F;
    public string hiScore;
    public string hiScore2;
    public string pressStart;

    public Light arcadeLight;

    private LightManager lightManager;

    private Vector3 leftButtonPos = Vector3.zero;
    private Vector3 rightButtonPos = Vector3.zero;
    public TextMesh yourScore;

    /// <summary>
    /// Difficulty 0 to 4 from the TheDifficulty pref; it picks the starting zombie count, the
    /// king's HP and the per-wave increase.
    /// </summary>
    private int diffi = 1;
    public AudioClip deathSound;
    public AudioClip deadScream;


    private Vector3 wantedPos;
    public Transform crosshair;
    private Shader diffuse;
    public TextMesh thisText;

    public float timeBeaten;
    public string highscoretable;
    public GameObject zambieKing;
    public int kinghp = 10;
    public GameObject crown;
    private bool canName;
    private InterAction action;

    public bool wantsToPlay;

    /// <summary>
    /// Static, so it survives scene loads; ManDead clears it and Awake in skip mode reshows the
    /// crown from it.
    /// </summary>
    public static bool hasCrown = false;
    private bool manDead;
    private float curSpeed;
    private Vector3 forward;
    /// <summary>
    /// Frame counter that turns the analog RightT trigger into shots; see ButtonInput.
    /// </summary>
    private int isup;
    public GameObject endText;
    private string newScoreEntry;
    /// <summary>
    /// True when the game is its own level rather than a cabinet inside another scene; play then
    /// starts at once and the InterAction, LightManager and player hookups are left out.
    /// </summary>
    private bool skip;
    public string[] arcadeTimes;
    public string[] userNames;
    public bool isNight = true;


    private void Awake()
    {
        if (Application.loadedLevelName == "Arcade" || Application.loadedLevelName == "ArcadeDay") skip = true;

        if (!skip) action = GetComponent<InterAction>();

        // The name and high score board starts hidden, holding the stored table with each NEWLINE
        // token turned into a line break.
        thisText = GameObject.Find("YourName").GetComponent<TextMesh>();
        thisText.text = highscoretable;
        thisText.text = thisText.text.Replace("NEWLINE", "\n");
        thisText.color = Color.clear;

        diffuse = Shader.Find("Diffuse");
        crown = GameObject.Find("ManCrown");
        crown.SetActive(false);

        if (!skip) lightManager = GetComponent<LightManager>();
        joyStick = GameObject.Find("Joystick").transform;
        leftButton = GameObject.Find("LeftButt").transform;
        rightButton = GameObject.Find("RightButt").transform;
        manCam = GameObject.Find("_ManCamera");
        shotPoint = GameObject.Find("ShotPoint").transform;
        cabinet = GameObject.Find("ArcadeCabinet").transform;
        crosshair = GameObject.Find("ArcadeCrosshair").transform;
        statusText = GameObject.Find("ArcadeStatus").GetComponent<TextMesh>();
        yourScore = GameObject.Find("YourScore").GetComponent<TextMesh>();
        if (!skip) shooter = GameObject.Find("_Player").GetComponent<vp_FPSPlayer>();
        man = manCam.transform.parent.gameObject;
        theFog = manCam.GetComponent<GlobalFog>();
        arcadeLight = man.GetComponentInChildren<Light>(); //man's light
        gameText = GameObject.Find("GameOver").GetComponent<TextMesh>();
        // Layer 22 holds the screen text; the camera shows only this layer on menus and everything
        // but it during play.
        gameText.gameObject.layer = 22;
        yourScore.gameObject.layer = 22;
        blueSky = theFog.globalFogColor;
        man.transform.name = "TheMan";
        controller = man.GetComponent<CharacterController>();
        defPos = manCam.transform.localPosition;
        zoomPos = defPos;
        zoomPos.z = -1f;
        lineRenderer = man.GetComponentInChildren<LineRenderer>(); //crosshair line
        lineRenderer.useWorldSpace = false;
        lineRenderer.SetVertexCount(2);
        zambieHolder = new GameObject("ZambieHolder");

        // Trees and zombies all take this height, so they sit on the plane the man starts on even
        // though insideUnitSphere also gives a random y.
        treeY = man.transform.position.y;
        manCam.GetComponent<Camera>().useOcclusionCulling = false;
        SpawnTrees();

        // Shows pressStart as the attract screen and clears isPlaying, before the skip branch
        // below turns play back on.
        StartCoroutine("DonePlaying", pressStart);

        diffi = PlayerPrefs.GetInt("TheDifficulty");

        // In its own level, wave is reset to 0 after a first spawn, so the difficulty-based
        // SpawnZambies call below begins at wave 1.
        if (skip)
        {
            if (hasCrown)
            {
                crown.SetActive(true);
            }
            isPlaying = true;
            SpawnZambies();
            wave = 0;
            // For example, difficulty 2 gives 10 zombies and a 15 HP king; with the crown these
            // become 20 and 20.
            if (diffi == 4)
            {
                zambieCount = 20;
                kinghp = 30;
            }
            else if (diffi == 3)
            {
                zambieCount = 15;
                kinghp = 25;
            }
            else if (diffi == 2)
            {
                zambieCount = 10;
                kinghp = 15;
            }
            else if (diffi == 1)
            {
                zambieCount = 5;
                kinghp = 10;
            }            //Difficulty
            else if (diffi == 0)
            {
                zambieCount = 2;
                kinghp = 5;
            }
            if (crown.activeSelf == true)
            {
                zambieCount += 10;
                kinghp += 5;
            }
            SpawnZambies();
            SpawnTrees();
            timeBeaten = Time.time;
            Application.targetFrameRate = 60;
        }
    }


    /// <summary>
    /// Destroys any existing TreeHolder and fills a new one with treeCount trees scattered within
    /// treeRadius of the man, flattened to treeY.
    /// </summary>
    public void SpawnTrees() //This function spawns trees
    {
        Destroy(GameObject.Find("TreeHolder"));
        treeHolder = new GameObject("TreeHolder");
        for (int z = 0; z < treeCount; z++)
        {
            Vector3 pos = UnityEngine.Random.insideUnitSphere * treeRadius;
            pos += man.transform.position;
            pos.y = treeY;
            GameObject tree = (GameObject)Instantiate(treePrefab, pos, Quaternion.identity);
            tree.transform.name = "Tree";
            tree.transform.parent = treeHolder.transform;
        }

    }
    /// <summary>
    /// Advances wave and fills it; the camera is re-enabled because DonePlaying turns it off when
    /// the game sits inside another scene.
    /// </summary>
    public void SpawnZambies()
    {
        manCam.GetComponent<Camera>().enabled = true;
        zambiesLeft = 0;
        isSpawning = true;
        wave++;
        // Wave 7 comes only after the king wave is cleared, so it ends the run as a win instead of
        // spawning.
        if (wave >= 7)
        {
            StartCoroutine("YouWon");
            return;
        }
        else if (wave < 6)
        {
            for (int z = 0; z < zambieCount; z++)
            {
                Vector3 pos = UnityEngine.Random.insideUnitSphere * zambieRadius;
                pos += man.transform.position;
                pos.y = treeY;
                GameObject zambie = (GameObject)Instantiate(zambiePrefab, pos, Quaternion.identity);
                zambie.transform.parent = zambieHolder.transform;
            }
        }
        else
        {//wave 6 = boss!
            // A single king at a random point within zambieRadius; the status line shows its HP,
            // since Update writes wave text only below wave 6.
            statusText.text = "Zombie King HP: " + kinghp;
            Vector3 pos = UnityEngine.Random.insideUnitSphere * zambieRadius;
            pos += man.transform.position;
            pos.y = treeY;
            GameObject zambie = (GameObject)Instantiate(zambieKing, pos, Quaternion.identity);
            zambie.transform.parent = zambieHolder.transform;
        }
        // The count is taken after a delay, and isSpawning stays true until then.
        Invoke("CountZambies", 0.25f);
    }
    private void CountZambies()
    {
        // Wave 6 counts 1, the king; KillZed unparents killed zombies, but the count then drops
        // only through explicit decrements.
        zambiesLeft = zambieHolder.transform.childCount;
        isSpawning = false;
    }
    private void MakeStatic()
    {
        // Combines the trees under treeHolder for static batching; batched trees must not move
        // afterwards.
        StaticBatchingUtility.Combine(treeHolder);
    }

    void Update()
    {
        // M toggles master volume between 0 and 1, only in the editor or when InterAction.isBug is
        // set.
        if (Application.isEditor || InterAction.isBug) { if (Input.GetKeyDown(KeyCode.M)) AudioListener.volume = 1 - AudioListener.volume; }
        // | binds tighter than &&, so this reads skip && (Escape or Pause) && !manDead: in its own
        // level either key ends the run once.
        if (skip && Input.GetKeyDown(KeyCode.Escape) | GetKeyDown("Pause") && !manDead)
        {
            ManDead();
        }
        if (isPlaying && !ArcadeInput.isTyping)
        {
            if (skip)
            {
                Cursor.lockState = CursorLockMode.Locked;
                Cursor.visible = false;
            }

            if (action) action.LockPos();
            // While playing, any pending 30-second return to the attract screen is cancelled.
            StopCoroutine("Redone");
            if (wave < 6) statusText.text = "Wave: " + wave + " Zombies Remaining: " + zambiesLeft;
            // Movement, shooting and sights pause whenever timeScale is not 1.
            if (Time.timeScale == 1)
            {

                GunSights();
                ButtonInput();
            }

            manCam.GetComponent<Camera>().cullingMask = LayerMaskHelper.EverythingBut(22);

            // Inside another scene the sky follows LightManager: lights on gives blue fog over a
            // solid colour, lights off gives black fog over the skybox.
            if (action)
            {
                if (lightManager.isOn)
                {
                    manCam.GetComponent<Camera>().backgroundColor = blueSky;
                    theFog.globalFogColor = blueSky;
                    manCam.GetComponent<Camera>().clearFlags = CameraClearFlags.SolidColor;
                    statusText.color = Color.red;
                    theFog.enabled = true;
                }
                else
                {
                    manCam.GetComponent<Camera>().backgroundColor = Color.grey;
                    manCam.GetComponent<Camera>().clearFlags = CameraClearFlags.Skybox;
                    theFog.globalFogColor = Color.black;
                    statusText.color = Color.white;
                    theFog.enabled = true;
                }
            }
            else if (isNight)
            {
                manCam.GetComponent<Camera>().backgroundColor = Color.black;
                manCam.GetComponent<Camera>().clearFlags = CameraClearFlags.Skybox;
                theFog.globalFogColor = Color.black;
                statusText.color = Color.white;
                theFog.enabled = true;
            }
            else
            {
                manCam.GetComponent<Camera>().backgroundColor = blueSky;
                manCam.GetComponent<Camera>().clearFlags = CameraClearFlags.Skybox;
            }

            // A cleared wave grows zambieCount by the difficulty step, plus 5 with the crown;
            // difficulty 1 starting at 5 gives 10 zombies in wave 2, then 15.
            if (isSpawning == false && zambiesLeft <= 0)
            {
                diffi = PlayerPrefs.GetInt("TheDifficulty");
                if (diffi == 4)
                {
                    zambieCount += 20;
                }
                else if (diffi == 3)
                {
                    zambieCount += 15;
                }
                else if (diffi == 2)
                {
                    zambieCount += 10;
                }
                else if (diffi == 1)
                {
                    zambieCount += 5;
                }            //Difficulty
                else if (diffi == 0)
                {
                    zambieCount += 2;
                }
                if (crown.activeSelf == true)
                {
                    zambieCount += 5;
                }
                SpawnZambies();
            }
            RaycastHit hit;
            // Hides a tree within 3 units in front of the camera unless the right mouse button is
            // held; ReTree shows it again once it leaves that spot.
            if (Physics.Raycast(manCam.transform.position, manCam.transform.forward, out hit, 3f) && !Input.GetMouseButton(1) && hit.transform.name == "Tree") //Is Tree
            {
                hit.transform.GetComponent<Renderer>().enabled = false;
                StartCoroutine("ReTree", hit.transform.GetComponent<Renderer>());
            }
            // Same precedence as above: Interact or joystick button 2, only inside another scene,
            // gives up the run as a loss.
            if (GetKeyDown("Interact") | Input.GetKeyDown(KeyCode.Joystick5Button2) && !skip) QuitGameOver();

            // Space clears the wave at once in the editor or when InterAction.isBug is set.
            if (Input.GetKeyDown(KeyCode.Space) && (InterAction.isBug || Application.isEditor))
            {
                zambiesLeft = 0;
            }

        }
        else
        {
            // When not playing, the cursor is released in its own level and the frame cap is set
            // to 288.
            if (skip)
            {
                Cursor.lockState = CursorLockMode.None;
                Cursor.visible = true;
            }
            if (Application.targetFrameRate != 288)
            {
                Application.targetFrameRate = 288;
            }
        }
    }
    /// <summary>
    /// Runs 0.01 s after a hide: if the same renderer is still the close hit it stays hidden,
    /// otherwise it is shown; Update hides it again each frame it stays in front.
    /// </summary>
    private IEnumerator ReTree(Renderer tr)
    {
        yield return new WaitForSeconds(0.01f);
        RaycastHit hit2;
        if (Physics.Raycast(manCam.transform.position, manCam.transform.forward, out hit2, 3f) && hit2.transform.GetComponent<Renderer>() == tr)
        {
            tr.enabled = false;
        }
        else
        {
            if (tr.gameObject && tr.GetComponent<Renderer>())
            {
                tr.enabled = true;
            }
        }
    }
    /// <summary>
    /// Tilts the joystick model 15 degrees sideways and 25 degrees forward or back to match the
    /// cInput or HMove/VMove axes, zeroes it when every input is near rest, and applies both button
    /// positions.
    /// </summary>
    private void Joy()
    {
        Vector3 stickAngles = Vector3.zero;
        if (GetAxis("Horizontal") < -0.5 || Input.GetAxis("HMove") > .01f)
        {
            stickAngles.z = -15;
        }
        else if (GetAxis("Horizontal") > 0.5 || Input.GetAxis("HMove") < -.01f)
        {
            stickAngles.z = 15;
        }
        if (GetAxis("Vertical") < -0.51 || Input.GetAxis("VMove") > 0.1f)
        {
            stickAngles.x = -25;
        }
        else if (GetAxis("Vertical") > 0.5 || Input.GetAxis("VMove") < -0.1f)
        {
            stickAngles.x = 25;
        }
        if (Mathf.Abs(GetAxis("Horizontal")) < .1f && Mathf.Abs(GetAxis("Vertical")) < .1f && Input.GetAxis("VMove") == 0 && Input.GetAxis("HMove") == 0)
        {
            stickAngles = Vector3.zero;
        }
        stickAngles.y = 0;
        joyStick.localEulerAngles = stickAngles;
        if (GetKey("Zoom") || Input.GetAxis("LeftT") > 0.1f)
        {
            rightButtonPos.y = -0.005f;
        }
        else
        {
            rightButtonPos.y = 0;
        }
        leftButton.localPosition = leftButtonPos;
        rightButton.localPosition = rightButtonPos;
    }
    private void ButtonInput()
    {
        Joy();
        // Layout 1 reads cInput's Horizontal and Vertical with the sign flipped; other layouts
        // read Horizontal2 and Vertical2 from Unity's Input. The raw HMove and VMove axes add on
        // in both, with HMove turning 1.5 times rotateSpeed.
        if (OptionsMenu.qwerty == 1)
        {
            man.transform.Rotate(0, -GetAxis("Horizontal") * rotateSpeed, 0);
            man.transform.Rotate(0, (Input.GetAxisRaw("HMove") / 2f) * rotateSpeed * 3, 0);
            forward = man.transform.TransformDirection(Vector3.forward);
            // VMove / 2 * 2 is float math, so the raw VMove value is added unchanged.
            curSpeed = speed * (-GetAxis("Vertical") + Input.GetAxisRaw("VMove") / 2 * 2);
        }
        else
        {
            man.transform.Rotate(0, Input.GetAxis("Horizontal2") * rotateSpeed, 0);
            man.transform.Rotate(0, (Input.GetAxisRaw("HMove") / 2f) * rotateSpeed * 3, 0);
            forward = man.transform.TransformDirection(Vector3.forward);
            curSpeed = speed * (Input.GetAxis("Vertical2") + Input.GetAxisRaw("VMove") / 2 * 2);

        }

        if (Mathf.Abs(curSpeed) > 0f)
        {
            man.GetComponent<AudioSource>().enabled = true;
            man.GetComponent<AudioSource>().mute = false;
            canIdle = Time.time + 0.1f;
            if (!man.GetComponent<Animation>().IsPlaying("Walk") && (!man.GetComponent<Animation>().IsPlaying("Shoot")))
            {
                man.GetComponent<Animation>().Play("Walk");
            }
            else
            { if (!man.GetComponent<Animation>().IsPlaying("Walk") && (man.GetComponent<Animation>().IsPlaying("Shoot"))) { man.GetComponent<Animation>().Blend("Walk"); } }
        }
        else
        {
            man.GetComponent<AudioSource>().mute = true;
            man.GetComponent<AudioSource>().enabled = false;
            // Idle waits for canIdle, so it does not cut into a shot (2 s) or a brief stop (0.1
            // s).
            if (Time.time > canIdle)
            {
                man.GetComponent<Animation>().Play("Idle");
            }
        }


        // From rest at -2, the first held frame gives -1, clamped to 0; the second gives 1 and
        // calls Shoot; it then holds at 2. Releasing from 2 passes through 1 again, calling Shoot
        // once more, where fireRate decides whether it fires.
        if (Input.GetAxisRaw("RightT") > .1f)
        {
            isup++;
            isup = Mathf.Clamp(isup, 0, 2);
        }
        else if (Input.GetAxisRaw("RightT") < .1f) { isup--; }
        isup = Mathf.Clamp(isup, -2, 2);


        if (GetKeyDown("Shoot") || (isup == 1)) //Shooting
        {
            Shoot();

        }

        // Zoom pulls the camera in and slows turning; it lets go only when the key is up and LeftT
        // is exactly 0.
        if (GetKey("Zoom") || Input.GetAxis("LeftT") > 0.01f)
        {
            manCam.transform.localPosition = zoomPos;
            rotateSpeed = slowTurn;
            if (!man.GetComponent<Animation>().IsPlaying("Walk") && (!man.GetComponent<Animation>().IsPlaying("Shoot")))
            { man.GetComponent<Animation>().Play("IdleZoom"); }
        }
        else if (!GetKey("Zoom") && Input.GetAxis("LeftT") == 0)
        {
            manCam.transform.localPosition = defPos;
            rotateSpeed = fastTurn;
        }

        // Movement is per frame, not scaled by deltaTime: speed 6 at full stick gives 0.12 units a
        // frame, about 7.2 a second at 60 fps, while 20 * deltaTime pushes the controller down.
        forward = man.transform.forward;
        Vector3 moveDirection = forward * (curSpeed / 50);
        moveDirection.y -= 20 * Time.deltaTime;
        controller.Move(moveDirection);

    }
    /// <summary>
    /// Restores the cabinet's Interact tag; DonePlaying schedules it 0.01 s after a round ends.
    /// </summary>
    void ResetTag()
    {
        cabinet.tag = "Interact";
    }
    /// <summary>
    /// Loss path: clears the crown for this run and the static flag, shows the failure text with
    /// the hiScore prompt, and inside another scene starts Redone.
    /// </summary>
    public void ManDead()
    {
        manDead = true;
        crown.SetActive(false);
        hasCrown = false;
        zambieCount = 0;
        thisText.color = Color.white;
        yourScore.text = "You have failed in your quest!";
        if (skip)
        {
            endText.SetActive(true);
        }
        yourScore.offsetZ = 4;
        StartCoroutine("DonePlaying", hiScore);
        gameText.offsetZ = 2;
        gameText.GetComponent<FadeBounce>().enabled = false;
        gameText.color = Color.white;
        cabinet.GetComponent<AudioSource>().PlayOneShit(deadScream, AudioListener.volume / 2f, -.5f);
        if (!skip) StartCoroutine("Redone");
    }
    /// <summary>
    /// Quitting also ends as a loss but keeps the crown and shows hiScore2.
    /// </summary>
    public void QuitGameOver()
    {
        zambieCount = 0;
        thisText.color = Color.white;
        yourScore.text = "The King was not defeated!";
        if (skip)
        {
            endText.SetActive(true);
        }
        yourScore.offsetZ = 3;
        StartCoroutine("DonePlaying", hiScore2);
        gameText.offsetZ = 2;
        gameText.GetComponent<FadeBounce>().enabled = false;
        gameText.color = Color.white;
        if (!skip) StartCoroutine("Redone");
    }
    /// <summary>
    /// Win path, started by SpawnZambies at wave 7. Elapsed seconds since timeBeaten split into
    /// minutes and seconds with hours dropped by % 3600; 125 s gives 2 and 5.
    /// </summary>
    public IEnumerator YouWon()
    {
        zambieCount = 0;
        float cunt = Mathf.Abs(timeBeaten - Time.time);
        float mi = Mathf.Floor((cunt % 3600) / 60);
        float sec = Mathf.Floor((cunt % 3600) % 60);
        // Only inside another scene: the screen goes to text only, ArcadeInput takes typing, and
        // the loop yields each frame until typing ends, still moving the stick model.
        if (cunt < highScore && !skip)
        {
            canName = true;
            manCam.GetComponent<Camera>().cullingMask = LayerMaskHelper.OnlyIncluding(22);
            manCam.GetComponent<GlobalFog>().enabled = false;
            manCam.GetComponent<Camera>().clearFlags = CameraClearFlags.SolidColor;
            manCam.GetComponent<Camera>().backgroundColor = Color.black;
            joyStick.localEulerAngles = Vector3.zero;
            rightButton.localPosition = Vector3.zero;
            leftButton.localPosition = Vector3.zero;
            if (canName) ArcadeInput.isTyping = true;
            man.GetComponent<AudioSource>().mute = true;
            man.GetComponent<AudioSource>().enabled = false;

            while (ArcadeInput.isTyping)
            {
                yield return null;
                Joy();
                if (action) action.LockPos();

                if (!ArcadeInput.isTyping) break;
            }
            canName = false;


            highScore = cunt;
            // Seconds below 10 get a leading zero, so 2 min 5 s reads as name ---- 2:05.
            if (sec < 10)
            {
                newScoreEntry = ArcadeInput.nameText + " ---- " + mi + ":0" + sec;
            }
            else
            {
                newScoreEntry = ArcadeInput.nameText + " ---- " + mi + ":" + sec;
            }
        }
        // Without a new best, newScoreEntry keeps its earlier value; a null entry concatenates as
        // empty.
        thisText.text = highscoretable + "\n" + newScoreEntry;
        thisText.text = thisText.text.Replace("NEWLINE", "\n");
        thisText.color = Color.white;
        yourScore.text = "The King was Defeated!";
        if (skip)
        {

            endText.SetActive(true);
        }
        StartCoroutine("DonePlaying", hiScore2);
        gameText.offsetZ = 2;
        gameText.GetComponent<FadeBounce>().enabled = false;
        gameText.color = Color.white;
        if (!skip) StartCoroutine("Redone");
    }
    /// <summary>
    /// Waits 30 s and, if no round has started, returns the screen to pressStart and clears the
    /// score texts.
    /// </summary>
    private IEnumerator Redone()
    {
        yield return new WaitForSeconds(30);
        if (!isPlaying)
        {
            gameText.text = pressStart;
            gameText.offsetZ = 0;
            gameText.GetComponent<FadeBounce>().enabled = true;
            yourScore.text = string.Empty;
            thisText.text = string.Empty;
            thisText.color = Color.clear;
        }
    }
    /// <summary>
    /// Shared end of every round and of the attract screen at Awake: stops play, mutes the man,
    /// shows theText, limits the camera to layer 22 on black and centres the controls. Inside
    /// another scene it also resets the player and disables the game camera, which SpawnZambies
    /// turns back on.
    /// </summary>
    public void DonePlaying(string theText)
    {
        zambieCount = 0;
        isPlaying = false;
        wantsToPlay = false;
        man.GetComponent<AudioSource>().mute = true;
        man.GetComponent<AudioSource>().enabled = false;
        Invoke("ResetTag", 0.01f);
        gameText.text = theText;
        gameText.offsetZ = 0;
        gameText.GetComponent<FadeBounce>().enabled = true;
        manCam.GetComponent<Camera>().cullingMask = LayerMaskHelper.OnlyIncluding(new int[] { 22 });
        manCam.GetComponent<GlobalFog>().enabled = false;
        manCam.GetComponent<Camera>().clearFlags = CameraClearFlags.SolidColor;
        manCam.GetComponent<Camera>().backgroundColor = Color.black;
        joyStick.localEulerAngles = Vector3.zero;
        rightButton.localPosition = Vector3.zero;
        leftButton.localPosition = Vector3.zero;
        if (!skip)
        {
            shooter.ResetState();
            manCam.GetComponent<Camera>().enabled = false;
        }
    }
    /// <summary>
    /// Raises the left button 0.1 s after a press; Shoot restarts this, so rapid presses keep it
    /// down.
    /// </summary>
    IEnumerator ResetL()
    {
        yield return new WaitForSeconds(0.1f);
        leftButtonPos.y = 0;
    }
    /// <summary>
    /// Every call presses the button model; a shot fires only once fireRate has passed since the
    /// last.
    /// </summary>
    private void Shoot()
    {
        canIdle = Time.time + 2f;
        StopCoroutine("ResetL");
        leftButtonPos.y = -0.005f;
        StartCoroutine("ResetL");
        if (Time.time > canShoot)
        {
            StopCoroutine("ResetL");
            leftButtonPos.y = -0.005f;
            StartCoroutine("ResetL");
            RaycastHit hit;
            float rad = 0.15f;
            canShoot = Time.time + fireRate;
            cabinet.GetComponent<AudioSource>().Play();
            man.GetComponent<Animation>().Stop("Idle");
            man.GetComponent<Animation>().Play("Shoot");
            GameObject shine = (GameObject)Instantiate(muzzleFlashPrefab, shotPoint.position, Quaternion.identity);
            shine.transform.parent = shotPoint;
            Vector3 fwd = man.transform.TransformDirection(Vector3.forward);
            // Casts a 0.15-radius sphere 75 units along the man's facing, ignoring debris layer
            // 15; only objects named Zambie count. Normal zombies are renamed at once so a second
            // shot within KillZed's delay misses them, while the king keeps its name to take more
            // hits.
            if (Physics.SphereCast(shotPoint.position, rad, fwd, out hit, 75f, LayerMaskHelper.EverythingBut(15)) && hit.transform.name == "Zambie")
            {
                if (wave < 6) hit.transform.name = "Zambie(Dead)";

                StartCoroutine("KillZed", hit.transform.gameObject);

            }
        }
    }
    IEnumerator KillZed(GameObject tz)
    {
        yield return new WaitForSeconds(0.01f);
        // Each king hit above 1 HP costs one point, so kinghp 10 means the tenth hit kills.
        if (wave >= 6 && kinghp > 1) //Are you the final wave?
        {
            kinghp--;
            statusText.text = "Zombie King HP: " + kinghp;
            cabinet.GetComponent<AudioSource>().PlayOneShit(deathSound, AudioListener.volume, -.5f);
        }
        else
        {
            if (wave >= 6) statusText.text = string.Empty;
            // The body is destroyed after 15 s; until then it is unparented, halted and without
            // its collider.
            Destroy(tz.transform.gameObject, 15);
            tz.transform.name = "Zambie(Dead)";
            tz.transform.parent = null;
            tz.transform.GetComponent<Animation>().Stop();
            if (tz.transform.GetComponent<AudioSource>()) tz.transform.GetComponent<AudioSource>().Stop();
            tz.transform.GetComponent<Zambie>().speed = 0;
            cabinet.GetComponent<AudioSource>().PlayOneShit(deathSound, AudioListener.volume, -.5f);
            tz.transform.GetComponent<Collider>().enabled = false;
            // Each mesh part without a BoxCollider, except Cape, becomes a layer-15 physics piece
            // pushed up and back; Shoot and GunSights ignore layer 15, so debris never blocks
            // them. The Head's second material gets the Diffuse shader.
            Transform[] childTrans = tz.transform.gameObject.GetComponentsInChildren<Transform>();
            foreach (Transform trans in childTrans)
            {
                if (!trans.GetComponent<BoxCollider>() && trans.GetComponent<MeshRenderer>() && trans.name != "Cape")
                {
                    trans.gameObject.layer = 15;
                    trans.gameObject.AddComponent<BoxCollider>();
                    trans.gameObject.AddComponent<Rigidbody>();
                    trans.gameObject.AddComponent<StopDebris>();
                    trans.GetComponent<Rigidbody>().collisionDetectionMode = CollisionDetectionMode.Continuous;
                    trans.GetComponent<Rigidbody>().AddRelativeForce(Vector3.up * 100);
                    trans.GetComponent<Rigidbody>().AddRelativeForce(Vector3.back * 450);
                    if (trans.name == "Head")
                    {
                        trans.GetComponent<Renderer>().materials[1].shader = diffuse;
                    }
                }
            }

            // Only normal waves count down here; the king wave's count of 1 is removed by Fin 6 s
            // later, which lets Update reach wave 7 and YouWon.
            if (zambiesLeft > 0 && wave < 6)
            {
                zambiesLeft--;
            }


            if (wave >= 6)
            {
                Invoke("Fin", 6f);
            }
        }
    }
    void Fin()
    {
        zambiesLeft--;
    }
    /// <summary>
    /// Records the cheev_king achievement and shows the crown; while worn it adds 10 zombies and 5
    /// HP at start and 5 zombies each wave.
    /// </summary>
    void GetCrown()
    {
        SteamManager.SetCheevo("cheev_king");
        crown.SetActive(true);
        hasCrown = true;
    }

    /// <summary>
    /// While zooming, a ray up to 1000 units from ShotPoint, ignoring layer 15, places the
    /// crosshair at the hit facing the camera; no hit or an InvisibleWall hit hides it.
    /// </summary>
    private void GunSights()
    {
        if (GetKey("Zoom") || Input.GetAxis("LeftT") > 0.01f)
        {

            RaycastHit hit;
            Vector3 dir = shotPoint.TransformDirection(Vector3.forward);

            Physics.Raycast(shotPoint.position, dir, out hit, 1000, LayerMaskHelper.EverythingBut(new int[] { 15 }));
            if (hit.collider && hit.transform.name.CompareTo("InvisibleWall") != 0)
            {
                lineRenderer.enabled = true;
                crosshair.gameObject.SetActive(true);
                wantedPos = hit.point;
                crosshair.position = wantedPos;
                crosshair.LookAt(manCam.transform.position);
            }
            else
            {
                crosshair.gameObject.SetActive(false);
            }

        }

        else
        {
            crosshair.gameObject.SetActive(false);
            lineRenderer.enabled = false;
        }
    }
}
