/*
 * Tracks a typed destination code and matches it against planets to set destName, hasTarget and
 * the shared curTarget; the name shows on two text meshes only while all three
 * SaveGame.saveG.server flags are true.
 */
using UnityEngine;

public class ShipStatus : MonoBehaviour 
{
    //save the buttons on and off stats
    public bool autoPilot;
    public TextMesh autopilotText;

    public string destCoords;
    public TextMesh destText; //use to check the coordintates

    public string destName;

    public bool orbitLock;
    public TextMesh orbitLockText;

    public string[] planets;

    public TextMesh destNameText;
    public TextMesh destNameText2;
    public TextMesh autopilot2;
    public TextMesh orbitlock2;

    public TextMesh autopilot3;
    public TextMesh orbitLock3;

    public bool hasTarget;

    //giant static int hopefully only on one object of its kind at a time
    public static int curTarget = 0;
    public SaveGame save; //only to check button give a yes but not to enable

    void Awake()
    {
        // curTarget is static, so every instance shares it and each Awake resets it to 0.
        curTarget = 0;
        InvokeRepeating("FakeUpdate", 1, 5);
    }
   
    public void CheckAddString()
    {
        // Adds a dot after each group of four characters: at length 4, "1234" becomes "1234.", and
        // again at lengths 9 and 14, so a full code reads "1234.5678.9012.".
        if (destCoords.Length == 4 || destCoords.Length == 9 || destCoords.Length == 14) { destCoords += "."; }

        destText.text = destCoords;

        // Every branch resets save.pressedGo to 0; only planets[0] and planets[1] give a target,
        // setting curTarget to 1 or 2.
        if (destCoords == planets[0]) //earth
        {
            destName = "Earth";
            hasTarget = true;
            save.pressedGo = 0;
            curTarget = 1;
        }
        else if (destCoords == planets[1]) //Alpha Orionis
        {
            destName = "Alpha Orionis";
            hasTarget = true;
            save.pressedGo = 0;
            curTarget = 2; 
         }
         else if(destCoords == planets[2]) //Blank Planet
        {
            destName = "No Coordinates";
            hasTarget = false;
            save.pressedGo = 0;
            curTarget = 0;
        }
        else
        {
            destName = "Unknown";
            hasTarget = false;
            save.pressedGo = 0;
            curTarget = 0;
        }

        // Refreshes the display at once instead of waiting up to 5 s for the repeating call.
        FakeUpdate();
            
        

    }

    void FakeUpdate()
    {
        if (SaveGame.saveG.server[0] == true && SaveGame.saveG.server[1] == true && SaveGame.saveG.server[2] == true)
        {
            destNameText.text = "Destination: \n" + destName;
            destNameText2.text = "Destination: \n" + destName;
        }
        else
        {
            destNameText.text = "ERROR: Navigation Server Offline";
            destNameText2.text = "ERROR: Navigation Server Offline";
        }
    }
}
