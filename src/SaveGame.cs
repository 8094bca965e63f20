/*
 * Saves and restores game progress as PlayerPrefs keys. Awake caches sibling components and calls
 * LoadGame, which reads stored values into fields and applies changes that can happen at once; it
 * then numbers the enemies. Start moves the player right away, waits waitTime seconds, then
 * applies the rest of the restored state, mostly through SendMessage to components on the same
 * GameObject. SaveTheGame writes fields and component state back, raises OnSaved and can load the
 * "Intro" level, while DeleteSave writes default values. The "HasSaved" key decides whether
 * anything is restored.
 */
using UnityEngine;
using System.Collections;

public class SaveGame : MonoBehaviour {
    public Transform player;
    public float waitTime = 0.6f;
    public Vector3 playerPos;
    public Vector3 playerRot;
    /// <summary>
    /// Index 0, 1 and 2 pair with the "GunPistol", "GunShotgun" and "GunSMG" keys, with gunz and
    /// StoredItems.items at the same index, and with DoGun arguments 1, 2 and 3.
    /// </summary>
    public bool[] guns;
    /// <summary>
    /// Set to 1 when a save exists and 0 otherwise, by LoadGame, SaveTheGame and DeleteSave; Start
    /// reads it to decide whether to restore.
    /// </summary>
    public int hasSaved;
    public GameObject[] gunz;
    public vp_FPSPlayer shooter;
    public vp_FPSController contrl;
    public int currentWeapon;
    public TextMesh[] numText;
    /// <summary>
    /// Each true entry is stored as "AuxThing"+i. A false entry is never written by a save, so only
    /// DeleteSave turns a stored 1 back to 0.
    /// </summary>
    public bool[] auxThing;
    /// <summary>
    /// Stored the same way as auxThing, under "Enemy"+i.
    /// </summary>
    public bool[] enemy;
    public Transform enemyHolder;
    private ShooterAI[] shooterList;
    private RobotAI[] robotList;
    private Flybot[] flyList;
    private StoredLogs storedLogs;
    private StoredPages storedPages;
    public GameObject surveyPod;
    private GameObject parachute;
    public bool fuseFinished;
    public bool hasFuse;
    public GameObject podSignal;
    public bool hasFlashlight;
    public bool navDone;
    public int engineFinished;
    public int engineHalfFinished;
    public int canisterProp;
    public int canisterFinished;
    public int goneCrazy;
    public int pressedGo;
    public int autoToggle;
    public int lockToggle;
    public float timePlayed;
    public Transform basketball;
    /// <summary>
    /// Awake assigns this, so it points at whichever instance woke last.
    /// </summary>
    public static SaveGame saveG;
    public delegate void SaveAction();
    /// <summary>
    /// SaveTheGame invokes this directly, so at least one handler must be attached before any save
    /// runs.
    /// </summary>
    public event SaveAction OnSaved;
    public int playerDied;
    public bool[] server;
    public bool[] serverProp;
    public bool fellDown;
    void Awake()
    {
        // Resets per-session state before loading. Running it before LoadGame means a stored value
        // can't be overwritten by it afterwards.
        fellDown = false;SaveHelper.mask = 0;
        saveG = this;
        // storedLogs must be set before LoadGame, because DeleteSave, which LoadGame may call,
        // loops over storedLogs.logz.
        storedLogs = GetComponent<StoredLogs>();
        storedPages = GetComponent<StoredPages>();
        parachute = GameObject.Find("Parachute");
        // Runs before the enemy lists are gathered and before the other components' Start, so
        // restored fields and component flags are ready early.
        LoadGame ();
        robotList = enemyHolder.GetComponentsInChildren<RobotAI>();
        shooterList = enemyHolder.GetComponentsInChildren<ShooterAI>();
        flyList = enemyHolder.GetComponentsInChildren<Flybot>();
        // The three loops give all enemies one index range with no gaps, by type. With 3 robots, 2
        // shooters and 4 flybots, robots get 0–2, shooters 3–4 and flybots 5–8.
        for(int i = 0; i < robotList.Length; i++)
        {
            robotList[i].myIndex = i;
        }

        for (int i = 0; i < shooterList.Length; i++)
        {
            shooterList[i].myIndex = i+robotList.Length;
        }

        for (int i = 0; i < flyList.Length; i++)
        {
            flyList[i].myIndex = i+(robotList.Length+shooterList.Length);
        }

        // Replaces any inspector value with three false entries after loading. Saved
        // "Server1Prop".."Server3Prop" keys are replayed later in Start through messages.
        serverProp = new bool[3];
       
    }

    /// <summary>
    /// Does nothing in the editor. Otherwise it saves without quitting, and only when the player
    /// has no parent transform and the loaded level is "Subway".
    /// </summary>
    void DoAutosave()
    {
        if (Application.isEditor) { return; }
        if(player.parent == null && Application.loadedLevelName == "Subway")
        {
            Debug.LogWarning("Autosaving");
            SaveTheGame(false);
        }
    }
    
    /// <summary>
    /// Runs as a coroutine. The player is moved before the wait and everything else after it, so
    /// with the default waitTime of 0.6 the rest is restored 0.6 s after Start.
    /// </summary>
    IEnumerator Start() {

        if(hasSaved == 1) {
           player.position = playerPos;
        }
        yield return new WaitForSeconds(waitTime);
        if(hasSaved == 1) {
            // Reads the basketball position. DeleteSave writes a starting position to these keys,
            // so they always hold a value after a reset.
            basketball.position = new Vector3(PlayerPrefs.GetFloat("BallX"), PlayerPrefs.GetFloat("BallY"), PlayerPrefs.GetFloat("BallZ"));
            // Loads the time already played. SaveTheGame later adds the time spent in this level
            // to it.
            timePlayed = PlayerPrefs.GetFloat("TimePlayed");
            playerDied = PlayerPrefs.GetInt("PlayerDied");
            //subway thing
            if (PlayerPrefs.GetInt("CanisterProp") == 1)
            {
                SendMessage("CannisterRight");
            }

            if (PlayerPrefs.GetInt("CanisterFinished") == 1)
            {
                SendMessage("LeftCannister");
            }
            if(PlayerPrefs.GetInt("EngineHalfFinished") == 1)
            {
                engineHalfFinished = 1;
                SendMessage("EngineHalfFinished");
            }
            if (PlayerPrefs.GetInt("EngineFinished") == 1)
            {
                engineFinished = 1;
                SendMessage("EngineFinished");
            }
            // Each log stored as 1 is marked as collected. Its tape's parent object is unparented
            // and its collider and renderer are turned off, so it can't be picked up or seen
            // again.
            for (int i = 0; i < storedLogs.logz.Length; i++ )
                {
                    if (PlayerPrefs.GetInt("StoredLog" + i) == 1) {
                        storedLogs.logz[i] = true;
                        storedLogs.tapes[i].transform.parent.parent = null;
                        storedLogs.tapes[i].transform.parent.GetComponent<Collider>().enabled = false;
                        storedLogs.tapes[i].transform.parent.GetComponent<Renderer>().enabled = false;
                    }
                }
            
            if(PlayerPrefs.GetInt("FlashLight") == 1) {
                SendMessage("FlashlightProp");
            }
            for(int i = 0; i < storedPages.pages.Length; i++) {
                if(PlayerPrefs.GetInt("StoredPage"+i) == 1) {
                    storedPages.pages[i] = true;
                }
            }
            // For each gun owned, sends DoGun with its 1-based number, hides the pickup object in
            // the world and marks the item as held.
            if(guns[0] == true) {
                SendMessage("DoGun", 1);
                gunz[0].SetActive(false);
                GetComponent<StoredItems>().items[0] = true;
            }
            if(guns[1] == true) {
                SendMessage("DoGun", 2);
                gunz[1].SetActive(false);
                GetComponent<StoredItems>().items[1] = true;
            }
            if(guns[2] == true) {
                SendMessage("DoGun", 3);
                gunz[2].SetActive(false);
                GetComponent<StoredItems>().items[2] = true;
            }
            // Restores the crosshair for the saved weapon only when a weapon was selected and at
            // least one gun is owned.
            if(currentWeapon != 0 && (shooter.hasGun || shooter.hasGun2 || shooter.hasGun3)) {
                shooter.crosshair.BroadcastMessage("ChangeRect", currentWeapon, SendMessageOptions.DontRequireReceiver);
                if(shooter.dontFire) {
                   shooter.TurnOnGun(false);
                }
                shooter.ResetState();
            }
            //tilt
            Camera.main.GetComponent<vp_FPSCamera>().SetAngle(playerRot.y, 0);
            GetComponent<InterAction>().DoLayerCull();
            //Messages
            numText[0].text = PlayerPrefs.GetString("NumString0");
            numText[1].text = PlayerPrefs.GetString("NumString1");
            numText[2].text = PlayerPrefs.GetString("NumString2");
            //servers
            if(PlayerPrefs.GetInt("Server1Prop") == 1) {
                SendMessage("Server1Prop");
            }
            if(PlayerPrefs.GetInt("Server2Prop") == 1) {
                SendMessage("Server2Prop");
            }
            if(PlayerPrefs.GetInt("Server3Prop") == 1) {
                SendMessage("Server3Prop");
            }
            // A finished server also sends its prop message, so when both keys are 1 that prop
            // message is sent twice.
            if(PlayerPrefs.GetInt("ServerOne") == 1) {
                SendMessage("Server1Prop");
                SendMessage("ServerOne");
            }
            if(PlayerPrefs.GetInt("ServerTwo") == 1) {
                SendMessage("Server2Prop");
                SendMessage("ServerTwo");
            }
            if (PlayerPrefs.GetInt("GoneCrazy") == 1) {
                goneCrazy = 1;
            }
            if(PlayerPrefs.GetInt("ServerThree") == 1) {
                SendMessage("Server3Prop");
                SendMessage("ServerThree");
            }
            if(PlayerPrefs.GetInt("AutoToggle") == 1) {
                SendMessage("AutoToggle");
            }
            if(PlayerPrefs.GetInt("LockToggle") == 1) {
                SendMessage("LockToggle");
            }
        }
    }
    
    /// <summary>
    /// The debug keys work only while InterAction.isBug is set. Pressing Backspace resets the save.
    /// Holding Shift with Backspace wipes every PlayerPrefs key and resets again on each frame it
    /// is held. Return saves only while Time.timeScale is 1.
    /// </summary>
    void Update () {
        if(InterAction.isBug) {
            if(Input.GetKeyDown(KeyCode.Backspace)) {
                DeleteSave();
            }
            if(Input.GetKey(KeyCode.Backspace) && Input.GetKey(KeyCode.LeftShift)) {
                PlayerPrefs.DeleteAll();
                DeleteSave();
                Debug.LogWarning("Deleting Saves");
            }
            if(Input.GetKeyDown(KeyCode.Return) && Time.timeScale == 1) {
                SaveTheGame(false);
            }
        }
    }
    
    /// <summary>
    /// When quit is true, loads the "Intro" level after all keys are written and OnSaved has run.
    /// </summary>
    public void SaveTheGame(bool quit) {
        playerPos = player.position;
        playerRot = player.eulerAngles;
        PlayerPrefs.SetInt("HasSaved", 1);
        // Stores the total play time. For example, a loaded 120 plus 30 seconds since the level
        // loaded stores 150.
        PlayerPrefs.SetFloat("TimePlayed", timePlayed+Time.timeSinceLevelLoad);
        // The flashlight and gun keys are only ever set to 1 here. A false field leaves an earlier
        // 1 in place.
        if(hasFlashlight) {
            PlayerPrefs.SetInt("FlashLight", 1);
        }
        if(guns[0]) {
          PlayerPrefs.SetInt("GunPistol", 1);
        }
        if(guns[1]) {
          PlayerPrefs.SetInt("GunShotgun", 1);
        } 
        if(guns[2]) {
          PlayerPrefs.SetInt("GunSMG", 1);
        }
        PlayerPrefs.SetFloat("PlayerX", playerPos.x);
        PlayerPrefs.SetFloat("PlayerY", playerPos.y);
        PlayerPrefs.SetFloat("PlayerZ", playerPos.z);
        // Pitch and roll come from the main camera's local angles, and yaw from the player's
        // transform.
        PlayerPrefs.SetFloat("PlayerRotX", Camera.main.transform.localEulerAngles.x);
        PlayerPrefs.SetFloat("PlayerRotY", player.eulerAngles.y);
        PlayerPrefs.SetFloat("PlayerRotZ", Camera.main.transform.localEulerAngles.z);
        // When fellDown is set, the stored yaw is replaced with 90.
        if(fellDown) {
            PlayerPrefs.SetFloat("PlayerRotY", 90);
        }
        PlayerPrefs.SetInt("CurrentWeapon", shooter.CurrentWeaponID);
        PlayerPrefs.SetString("NumString0", numText[0].text);
        PlayerPrefs.SetString("NumString1", numText[1].text);
        PlayerPrefs.SetString("NumString2", numText[2].text);
        // A pod without a Life component counts as lost. LoadGame destroys Life when it restores
        // that state, so the next save writes 1 again.
        if(surveyPod.GetComponent<Life>() == null) {
            PlayerPrefs.SetInt("SurveyPod", 1);
        } else {
            PlayerPrefs.SetInt("SurveyPod", 0);
        }
        for(int i = 0; i < auxThing.Length; i++) {
            if(auxThing[i]) {
                PlayerPrefs.SetInt("AuxThing"+i, 1);
            }
        }
        for(int i = 0; i < enemy.Length; i++) {
            if(enemy[i]) {
                PlayerPrefs.SetInt("Enemy"+i, 1);
            }
        }
        // Logs and pages write both 1 and 0, so a cleared entry also clears its stored key.
        for(int i = 0; i < storedLogs.logz.Length; i++) {
            if(storedLogs.logz[i]) {
                PlayerPrefs.SetInt("StoredLog"+i, 1);
            } else {
                PlayerPrefs.SetInt("StoredLog"+i, 0);
            }
        }
        for(int i = 0; i < storedPages.pages.Length; i++) {
            if(storedPages.pages[i]) {
                PlayerPrefs.SetInt("StoredPage"+i, 1);
            } else {
                PlayerPrefs.SetInt("StoredPage"+i, 0);
            }
        }
        // parachute comes from a lookup by name in Awake and may be null; the check stops the
        // Renderer access in that case.
        if(parachute && parachute.GetComponent<Renderer>().enabled) {
            PlayerPrefs.SetInt("SurveyDeployed", 1);
        }
        if(fuseFinished) {
            PlayerPrefs.SetInt("FuseFinished", 1);
        } else {
            PlayerPrefs.SetInt("FuseFinished", 0);
        }
        if(hasFuse) {
            PlayerPrefs.SetInt("HasFuse", 1);
        } else {
            PlayerPrefs.SetInt("HasFuse", 0);
        }
        PlayerPrefs.SetInt("NumLogs", GetComponent<Inventory>().num);
        if(GetComponent<ComputerConsole>().doCameras) {
            PlayerPrefs.SetInt("Cameras", 1);
        } else {
            PlayerPrefs.SetInt("Cameras", 0);
        }
        if(GetComponent<ComputerConsole>().doTurrets) {
            PlayerPrefs.SetInt("Turrets", 1);
        } else {
            PlayerPrefs.SetInt("Turrets", 0);
        }
        if (serverProp[0] == true)
        {
            PlayerPrefs.SetInt("Server1Prop", 1);
        }
        if (serverProp[1] == true)
        {
            PlayerPrefs.SetInt("Server2Prop", 1);
        }
        if (serverProp[2] == true)
        {
            PlayerPrefs.SetInt("Server3Prop", 1);
        }
        if(server[0] == true) {
            PlayerPrefs.SetInt("ServerOne", 1);
        }
        if(server[1] == true) {
            PlayerPrefs.SetInt("ServerTwo", 1);
        }
        if(server[2] == true) {
            PlayerPrefs.SetInt("ServerThree", 1);
        }
        //subway thing
        PlayerPrefs.SetInt("EngineFinished", engineFinished);

        PlayerPrefs.SetInt("EngineHalfFinished", engineHalfFinished);
        PlayerPrefs.SetInt("CanisterProp", canisterProp);
        PlayerPrefs.SetInt("CanisterFinished", canisterFinished);
        PlayerPrefs.SetInt("LockToggle", lockToggle);
        PlayerPrefs.SetInt("AutoToggle", autoToggle);
        // The destination string is taken from the first ShipStatus found in this object or its
        // children.
        PlayerPrefs.SetString("DestCoords", GetComponentInChildren<ShipStatus>().destCoords);
        PlayerPrefs.SetFloat("BallX", basketball.position.x);
        PlayerPrefs.SetFloat("BallY", basketball.position.y);
        PlayerPrefs.SetFloat("BallZ", basketball.position.z);
        PlayerPrefs.SetInt("GoneCrazy", goneCrazy);
        PlayerPrefs.SetInt("PressedGo", pressedGo);
        PlayerPrefs.SetInt("PlayerDied", playerDied);
        // hasSaved is set before OnSaved runs, so handlers already see a save as present.
        hasSaved = 1;
        OnSaved();
        if(quit) {
            Application.LoadLevel("Intro");
        }
    }

    /// <summary>
    /// If "HasSaved" is not 1, DeleteSave writes defaults first and nothing else is loaded.
    /// </summary>
    void LoadGame() {
        if(PlayerPrefs.GetInt("HasSaved") == 1) {
            hasSaved = 1;
            
        } else {
            DeleteSave();
        }

        if(hasSaved == 1) {
            playerPos.x = PlayerPrefs.GetFloat("PlayerX");
            playerPos.y = PlayerPrefs.GetFloat("PlayerY");
            playerPos.z = PlayerPrefs.GetFloat("PlayerZ");
            playerRot.x = PlayerPrefs.GetFloat("PlayerRotX");
            playerRot.y = PlayerPrefs.GetFloat("PlayerRotY");
            playerRot.z = PlayerPrefs.GetFloat("PlayerRotZ");
            if(PlayerPrefs.GetInt("GunPistol") == 1) {
                guns[0] = true;
            }
            if(PlayerPrefs.GetInt("GunShotgun") == 1) {
                guns[1] = true;
            }
            if(PlayerPrefs.GetInt("GunSMG") == 1) {
                guns[2] = true;
            }
            currentWeapon = PlayerPrefs.GetInt("CurrentWeapon");
            for(int i = 0; i < auxThing.Length; i++) {
                if(PlayerPrefs.GetInt("AuxThing"+i) == 1) {
                    auxThing[i] = true;
                }
            }
            for(int i = 0; i < enemy.Length; i++) {
                if(PlayerPrefs.GetInt("Enemy"+i) == 1) {
                    enemy[i] = true;
                }
            }
            // Restores a lost pod: sets its status text, destroys Life so the lost state carries
            // into later saves, and deactivates the pod.
            if(PlayerPrefs.GetInt("SurveyPod") == 1) {
                surveyPod.GetComponent<SurveyPod>().status.text = "Signal Lost";
                surveyPod.GetComponent<SurveyPod>().status.characterSize = .003f;
                Destroy(surveyPod.GetComponent<Life>());
                surveyPod.SetActive(false);
            }
            // Restores a deployed pod. It clears the static SurveyPod.isHome, shows the printout
            // and deactivates the pod object.
            if(PlayerPrefs.GetInt("SurveyDeployed") == 1) {
                SurveyPod.isHome = false;
                surveyPod.GetComponent<SurveyPod>().status.text = "Deployed";
                surveyPod.GetComponent<SurveyPod>().printOut2.SetActive(true);
                surveyPod.GetComponent<SurveyPod>().status.characterSize = .003f;
                surveyPod.SetActive(false);
            }
            if(PlayerPrefs.GetInt("HasFuse")==1) {
                GetComponent<InterAction>().Fuse();
            }
            // If the fuse job isn't finished, the lights are switched off and the "LightTrigger"
            // object is destroyed. When the flashlight is already owned, lightReminder is cleared
            // first.
            if(PlayerPrefs.GetInt("FuseFinished") == 1) {
                GetComponent<InterAction>().FuseLightFinished();
            } else {
                if(PlayerPrefs.GetInt("FlashLight") == 1) {
                    transform.root.GetComponent<LightManager>().lightReminder = null;
                }
                transform.root.GetComponent<LightManager>().TurnOff(false);
                GameObject trigg = GameObject.Find("LightTrigger");
                Destroy(trigg);
            }
            GetComponent<Inventory>().num = PlayerPrefs.GetInt("NumLogs");
            if(PlayerPrefs.GetInt("Cameras") == 1) {
                GetComponent<ComputerConsole>().doCameras = true;
                // The console methods run 0.1 s later through Invoke instead of being called here.
                GetComponent<ComputerConsole>().Invoke("DisableCameras", .1f);
            } else {
                GetComponent<ComputerConsole>().doCameras = false;
            }
            if(PlayerPrefs.GetInt("Turrets") == 1) {
                GetComponent<ComputerConsole>().doTurrets = true;
                GetComponent<ComputerConsole>().Invoke("DisableTurrets", .1f);
            } else {
                GetComponent<ComputerConsole>().doTurrets = false;
            }
            //SUBWAY STUFF
            
            lockToggle = PlayerPrefs.GetInt("LockToggle");
            autoToggle = PlayerPrefs.GetInt("AutoToggle");

            // Loads the destination string into ShipStatus before CheckAddString runs, so that
            // method works on the loaded value.
            GetComponentInChildren<ShipStatus>().destCoords = PlayerPrefs.GetString("DestCoords");
            GetComponentInChildren<ShipStatus>().CheckAddString();
            pressedGo = PlayerPrefs.GetInt("PressedGo");

            // Difficulty 0 turns on peaceful mode for this run. DeleteSave turns it off again.
            if(OptionsMenu.difficulty == 0) 
            {
                Options.peacefulMode = true;
                Debug.Log("on peaceful mode, some cheevos not for you");
            }
        }
    }

    /// <summary>
    /// Writes default values to the keys rather than deleting them. Of the fields, only
    /// currentWeapon, hasFuse, fuseFinished and hasSaved are reset here.
    /// </summary>
    public void DeleteSave() {
        // Starting position for the basketball, read back by Start when a save exists.
        PlayerPrefs.SetFloat("BallX", -55.8809f);
        PlayerPrefs.SetFloat("BallY", .7672446f);
        PlayerPrefs.SetFloat("BallZ", 91.78835f);
        PlayerPrefs.SetFloat("TimePlayed", 0.0f);
        PlayerPrefs.SetInt("FlashLight", 0);
        PlayerPrefs.SetInt("HasSaved", 0);
        PlayerPrefs.SetInt("GunPistol", 0);
        PlayerPrefs.SetInt("GunShotgun", 0);
        PlayerPrefs.SetInt("GunSMG", 0);
        PlayerPrefs.SetFloat("PlayerX", 0.0f);
        PlayerPrefs.SetFloat("PlayerY", 00.0f);
        PlayerPrefs.SetFloat("PlayerZ", 0.0f);
        PlayerPrefs.SetFloat("PlayerRotX", 0f);
        PlayerPrefs.SetFloat("PlayerRotY", 0f);
        PlayerPrefs.SetFloat("PlayerRotZ", 0f);
        PlayerPrefs.SetString("NumString0", string.Empty);
        PlayerPrefs.SetString("NumString1", string.Empty);
        PlayerPrefs.SetString("NumString2", string.Empty);
        Options.peacefulMode = false;
        // Loops use the current array lengths, so keys past those lengths are not reset.
        for(int i = 0; i < auxThing.Length;i++) {
            PlayerPrefs.SetInt("AuxThing"+i, 0);
        }
        for(int i = 0; i < enemy.Length; i++) {
            PlayerPrefs.SetInt("Enemy"+i, 0);
        }
        for(int i =0; i < storedLogs.logz.Length; i++) {
            PlayerPrefs.SetInt("StoredLog"+i, 0);
        }
        PlayerPrefs.SetInt("SurveyPod", 0);
        PlayerPrefs.SetInt("SurveyDeployed", 0);
        currentWeapon = 0;
        PlayerPrefs.SetInt("FuseFinished", 0);
        PlayerPrefs.SetInt("HasFuse", 0);
        hasFuse = false;
        fuseFinished = false;
        PlayerPrefs.SetInt("NumLogs", 0);
        PlayerPrefs.SetInt("Cameras", 0);
        PlayerPrefs.SetInt("Turrets", 0);
        PlayerPrefs.SetInt("ServerOne", 0);
        PlayerPrefs.SetInt("ServerTwo", 0);
        PlayerPrefs.SetInt("ServerThree", 0);
        PlayerPrefs.SetInt("Server1Prop", 0);
        PlayerPrefs.SetInt("Server2Prop", 0);
        PlayerPrefs.SetInt("Server3Prop", 0);
        //subway thing
        PlayerPrefs.SetInt("EngineFinished", 0);
        PlayerPrefs.SetInt("EngineHalfFinished", 0);
        PlayerPrefs.SetInt("CanisterProp", 0);
        PlayerPrefs.SetInt("CanisterFinished", 0);
        PlayerPrefs.SetInt("LockToggle", 0);
        PlayerPrefs.SetInt("AutoToggle", 0);
        PlayerPrefs.SetInt("GoneCrazy", 0);
        PlayerPrefs.SetInt("PressedGo", 0);
        PlayerPrefs.SetInt("SeenLog", 0);
        //ship stuff
        PlayerPrefs.SetString("DestCoords", string.Empty);
        PlayerPrefs.SetInt("PlayerDied", 0);
        hasSaved = 0;
    }
}
