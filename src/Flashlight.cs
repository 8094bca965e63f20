/*
 * Drives the player's flashlight and keeps related lights in step with the scene's LightManager.
 * The flashlight detaches from its parent at start, and on each frame at normal time scale it
 * follows thng. The weapon light is on only while the flashlight is on and the manager's isOn is
 * false. Update calls TurnSome or TurnOff(false) so the manager's isSome follows it. The
 * Flashlight input toggles everything and plays a sound, and CheckLight restores the light after a
 * saved game.
 */
using UnityEngine;

public class Flashlight : MonoBehaviour
{
    public AudioClip[] clips;

    public InterAction thegame;

    public bool isOn = false;

    public Light weaponLight;
    public Transform thng;

    LightManager lightm;
    Arcade arcade;

    public Life playerLife;

    public Light carLight;
    public Light carLight1;
    public Light carLight2;

	// Use this for initialization
	void Start ()
	{
        
        arcade = thegame.GetComponent<Arcade >();
        GetComponent<Light>().cullingMask = LayerMaskHelper.EverythingBut(31, 1);
        lightm = thegame.GetComponent<LightManager>();
        // Detached so Update positions it directly instead of it inheriting the parent's movement.
        transform.parent = null;
        transform.name = "PlayerFlashlight";

        Invoke("CheckLight", 1f);

    }
	
	void Update ()
    {
        // At any other time scale the light stays frozen where it is.
        if(Time.timeScale != 1)
        {
            return;
        }
        transform.position = thng.position;
        // A factor of 16 times deltaTime is about 0.27 of the remaining angle per frame at 60 fps,
        // so the light trails thng slightly.
        transform.rotation = Quaternion.Lerp(transform.rotation, thng.rotation, 16 * Time.deltaTime);

        if (lightm.isOn)
        {
            weaponLight.enabled = false;

        }
        else if (!lightm.isOn && GetComponent<Light>().enabled)
        {
            weaponLight.enabled = true;
        }
        else
        {
            weaponLight.enabled = false;
        }

        // Keeps the manager's isSome in step with the weapon light: set when only the weapon light
        // is lit, cleared when it goes dark.
        if(weaponLight.enabled && !lightm.isOn && !lightm.isSome)
        {
            lightm.TurnSome();
        }
        else if(!weaponLight.enabled && !lightm.isOn && lightm.isSome)
        {
            lightm.TurnOff(false);
        }

        // Either the bound key or joystick button 3 toggles the light.
        if (cInput.GetKeyDown("Flashlight") | Input.GetKeyDown(KeyCode.Joystick5Button3))
        {
            FlashlightTurnOnOff();
        }
	}

    public void FlashlightTurnOnOff()
    {
        if (!isOn)
        {
            isOn = true;
            GetComponent<Light>().enabled = true;
            lightm.ventMat.color = lightm.ventColorBright;

            if (!lightm.isOn && GetComponent<Light>().enabled)
            {
                weaponLight.enabled = true;
            }

            else
            {
                weaponLight.enabled = false;
            }

            arcade.arcadeLight.enabled = true;

            carLight.enabled = true;
            carLight1.enabled = true;
            carLight2.enabled = true;

            // clips needs at least two entries: index 0 plays on switch-on and index 1 on
            // switch-off.
            GetComponent<AudioSource>().clip = clips[0];
            GetComponent<AudioSource>().Play();

            if (weaponLight.enabled && !lightm.isOn && !lightm.isSome)
            {
                lightm.TurnSome();
            }


        }

        else
        {
            isOn = false;
            GetComponent<Light>().enabled = false;
            lightm.ventMat.color = lightm.ventColorDark;
            weaponLight.enabled = false;
            arcade.arcadeLight.enabled = false;
            GetComponent<AudioSource>().clip = clips[1];
            GetComponent<AudioSource>().Play();

            carLight.enabled = false;
            carLight1.enabled = false;
            carLight2.enabled = false;

            if (!weaponLight.enabled && !lightm.isOn && lightm.isSome)
            {
                lightm.TurnOff(false);
            }
        }
    }

    /// <summary>
    /// Switches on without sound and leaves the car lights and vent color unchanged; CheckLight
    /// uses it.
    /// </summary>
    void TurnOn()
    {
        isOn = true;
        GetComponent<Light>().enabled = true;

        if (!lightm.isOn && GetComponent<Light>().enabled)
        {
            weaponLight.enabled = true;
        }

        else
        {
            weaponLight.enabled = false;
        }

        arcade.arcadeLight.enabled = true;


        if (weaponLight.enabled && !lightm.isOn && !lightm.isSome)
        {
            lightm.TurnSome();
        }
    }

    void CheckLight()
    {
        // Restores the light only on a saved game within the first 4 seconds of the level, and
        // only if neither the flashlight nor the manager's lights are on.
        if(PlayerPrefs.GetInt("HasSaved") == 1  && !lightm.isOn && !isOn && Time.timeSinceLevelLoad < 4)
        {
            TurnOn();
        }
    }
}
