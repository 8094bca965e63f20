using UnityEngine;
using System.Collections;

public class SaveHelper : MonoBehaviour
{
    public string typeID; //marks what type of save this is gonna be
    public string numID; //marks what number in the object is gonna be
    public bool destroyOnLoadSave;

    public bool removeParent;
    private bool doSave;

    public bool forceSave;
    public bool deadRobot;

    public static int mask;

    private bool dontSave;

    private bool blow = true;

    private void SaveThis()
    {
        if (doSave)
        {
            PlayerPrefs.SetInt(typeID + numID, 1);

            if (typeID == "ToiletSeat") { ToiletSave(); }
            if (typeID == "Drawer") { DrawerSave(); }
            if (typeID == "Chair") { ChairSave(); }
        }
    }

    private void Start()
    {
        SaveGame.saveG.OnSaved += SaveThis;
    }

    private void Awake()
    {
        //check if theres a valid number id
        if (numID.Length <= 0)
        {
            Debug.LogWarning("no numID", transform);
            Destroy(this);
            return;
        }

        //unparent this if needed
        if (removeParent) { transform.parent = null; }

        //has saved,
        if (PlayerPrefs.GetInt("HasSaved") == 1)
        {
            if (PlayerPrefs.GetInt(typeID + numID) == 1)
            {
                StartCoroutine(typeID);
            }

            if (typeID == "ToiletSeat") { ToiletSeat(); }
            if (typeID == "Drawer") { Drawer(); }

            if (destroyOnLoadSave) { Destroy(gameObject); }
        }
        else
        {
            //never has saved, set to 0
            PlayerPrefs.SetInt(typeID + numID, 0);
        }

        if (forceSave) { doSave = true; }
    }

    private IEnumerator Grate()
    {
        //turn on do save. if player has saved ,save is gonna be made again
        doSave = true;
        //wait for a quarter second
        yield return new WaitForSeconds(0.25f);
        //if there is grateMover on, then set it to move
        if (GetComponent<GrateMove>()) { GetComponent<GrateMove>().move = true; }

        transform.tag = "Untagged";
    }

    private void FallGrate()
    {
        //turn on do save. if player has saved ,save is gonna be made again
        doSave = true;

        transform.name = "__FallGreat";
        transform.tag = "Untagged";
        
        if (GetComponent<Rigidbody>()) { return; }
        transform.position = new Vector3(-45.80307f, 0.08533738f, 90.46144f);
    }

    private void VentCover()
    {
        //turn on do save. if player has saved ,save is gonna be made again
        doSave = true;

        //make sure the first cover is off
        if (!GetComponentInChildren<BoxCollider>().enabled) { return; }

        Destroy(gameObject);
    }

    private void Cleaner()
    {
        //turn on do save. if player has saved ,save is gonna be made again
        doSave = true;

        //make sure the cleaner is not broke
        if (transform.gameObject.layer == 29) { return; }

        Destroy(transform.parent.gameObject);
    }

    private void EmailSave()
    {
        PlayerPrefs.SetInt(typeID + numID + "count", GetComponent<UnreadCount>().emailCount);

        doSave = true;
    }

    private void Email()
    {
        //turn on do save. if player has saved ,save is gonna be made again
        doSave = true;

        GetComponent<UnreadCount>().emailCount = PlayerPrefs.GetInt(typeID + numID + "count");
    }

    private void EmailButton()
    {
        //turn on do save. if player has saved ,save is gonna be made again
        doSave = true;

        GetComponent<ConsoleButton>().thisEmail = PlayerPrefs.GetInt(typeID + numID + "count");
        if (GetComponent<ConsoleButton>().thisEmail == 0) { GetComponent<ConsoleButton>().hasClicked = true; }
    }

    private void EmailButtonSave()
    {
        PlayerPrefs.SetInt(typeID + numID + "count", GetComponent<ConsoleButton>().thisEmail);

        doSave = true;
    }

    private void MProjector()
    {
        GetComponent<Life>().lives = 0;
        SendMessage("CheckDead");

        //turn on do save. if player has saved ,save is gonna be made again
        doSave = true;
    }

    private void Debris()
    {
        //get the audio source of the model, and stop it from making sound
        GetComponentInChildren<AudioSource>().Stop();
        GetComponentInChildren<AudioSource>().volume = 0;
        GetComponentInChildren<AudioSource>().mute = true;
        GetComponentInChildren<AudioSource>().enabled = false;

        //get all the rigidboides of the models and allow them to move
        Rigidbody[] rigs = GetComponentsInChildren<Rigidbody>();
        int l = rigs.Length;
        for (int T = 0; T < l; T++)
        {
            rigs[T].isKinematic = false;
            rigs[T].GetComponent<Collider>().isTrigger = false;
            rigs[T].GetComponent<RotateRound>().enabled = false;
            rigs[T].transform.tag = "Untagged";

            rigs[T].AddForce(Vector3.up * 5);
        }

        //turn on do save. if player has saved ,save is gonna be made again
        doSave = true;
    }

    private void Droid()
    {
        if (!dontSave) { doSave = true; } //turn on do save. if player has saved ,save is gonna be made again

        Destroy(gameObject);
    }

    private void Consumable()
    {
        //turn on do save. if player has saved ,save is gonna be made again
        doSave = true;

        Destroy(gameObject, 1);
    }

    private void PotWater()
    {
        //turn on do save. if player has saved ,save is gonna be made again
        doSave = true;
        SendMessage("DisablePotWater");
    }

    private void Toast()
    {
        //turn on do save. if player has saved ,save is gonna be made again
        doSave = true;

        //get the steam of the toaster and destroy it, wont be destroyed so that steam isnt droppable
        transform.parent.GetComponentInChildren<Toaster>().smoke = null;

        GetComponent<Renderer>().enabled = false;
        GetComponent<Collider>().enabled = false;
        GetComponent<Rigidbody>().isKinematic = true;
    }

    private void CRT()
    {
        //turn on do save. if player has saved ,save is gonna be made again
        doSave = true;

        GetComponent<Life>().lives = -1;
        GetComponent<Life>().CheckDead();
    }

    private void ToiletSeat()
    {
        //turn on do save. if player has saved ,save is gonna be made again
        doSave = true;

        if (PlayerPrefs.GetInt(typeID + numID) == 1) //on
        {
            GetComponent<RotateAnimate>().canRotate = true;
        }
        else if (PlayerPrefs.GetInt(typeID + numID) == 2) //off
        {
            GetComponent<RotateAnimate>().canRotate = false;
        }
    }

    private void ToiletSave()
    {
        //turn on do save. if player has saved ,save is gonna be made again
        doSave = true;

        if (GetComponent<RotateAnimate>().canRotate) //on
        {
            PlayerPrefs.SetInt(typeID + numID, 1);
        }
        else //off
        {
            PlayerPrefs.SetInt(typeID + numID, 2);
        }
    }

    private void Drawer()
    {
        //turn on do save. if player has saved ,save is gonna be made again
        doSave = true;

        if (PlayerPrefs.GetInt(typeID + numID) == 1) //on
        {
            GetComponent<GrateMove>().move = true;
        }
        else if (PlayerPrefs.GetInt(typeID + numID) == 2) //off
        {
            GetComponent<GrateMove>().move = false;
        }
    }

    public void DrawerSave()
    {
        //turn on do save. if player has saved ,save is gonna be made again
        doSave = true;

        if (GetComponent<GrateMove>().move) //on
        {
            PlayerPrefs.SetInt(typeID + numID, 1);
        }
        else //off
        {
            PlayerPrefs.SetInt(typeID + numID, 2);
        }
    }

    private void Chair()
    {
        //get the locals of before
        Vector3 v;
        v.x = PlayerPrefs.GetFloat(typeID + numID + "position x");
        v.y = PlayerPrefs.GetFloat(typeID + numID + "position y");
        v.z = PlayerPrefs.GetFloat(typeID + numID + "position z");

        transform.localPosition = v;

        v.x = PlayerPrefs.GetFloat(typeID + numID + "rotation x");
        v.y = PlayerPrefs.GetFloat(typeID + numID + "rotation y");
        v.z = PlayerPrefs.GetFloat(typeID + numID + "rotation z");

        transform.localEulerAngles = v;
    }

    private void ChairSave()
    {
        PlayerPrefs.SetInt(typeID + numID, 1);

        //get the localposition and set it as a float save
        PlayerPrefs.SetFloat(typeID + numID + "position x", transform.localPosition.x);
        PlayerPrefs.SetFloat(typeID + numID + "position y", transform.localPosition.y);
        PlayerPrefs.SetFloat(typeID + numID + "position z", transform.localPosition.z);

        //get the localpositionrotationand set it as a float save
        PlayerPrefs.SetFloat(typeID + numID + "rotation x", transform.localEulerAngles.x);
        PlayerPrefs.SetFloat(typeID + numID + "rotation y", transform.localEulerAngles.y);
        PlayerPrefs.SetFloat(typeID + numID + "rotation z", transform.localEulerAngles.z);
    }

    private void dontblow()
    {
        blow = false;
    }

    private void BrokeBot()
    {
        //turn on do save. if player has saved ,save is gonna be made again
        doSave = true;

        if (blow) { gameObject.SetActive(false); }

        blow = true;
    }

    private void MaskEyeSave()
    {
        doSave = true;

        if(Time.timeSinceLevelLoad < 4) { Destroy(transform.parent.gameObject); } 
        else { Destroy(transform.parent.gameObject, 2.5f); }

        mask++;
    }

    private void MakePodEnemy()
    {
        dontSave = true;
    }
}
