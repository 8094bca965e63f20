/*
 * Raises a hallucination level from 0 to 2 as total play time passes the min, mid and max
 * thresholds. Each level turns on more of the effects: rain, polaroids, glitch effects, a purple
 * color grade, heavier dust and a stronger camera pulse. A final episode starts once the save
 * records certain progress. Start gathers the main camera, its WeaponCamera child, their color and
 * pulse components, and the SaveGame and InterAction on the parent, so the parent must carry both.
 * curLevel only climbs, so each level's setup runs once, and StopRain is the shared timed end for
 * the rain episodes.
 */
using System;
using UnityEngine;

public class HallucinateEffects : MonoBehaviour
{
    private PP_Pulse pulse;
    private SaveGame save;
    /// <summary>
    /// min, mid and max are compared against total minutes played.
    /// </summary>
    public float min;
    public float mid;
    public float max;
    private Camera cam;
    private Camera wcam;
    private AmplifyColorEffect camColor;
    private AmplifyColorEffect wcamColor;
    public Texture2D purpleGrade;
    public Texture2D invert;
    /// <summary>
    /// -1 means no level has been reached yet.
    /// </summary>
    public int curLevel = -1;
    public GameObject rain;
    public GameObject door;
    public GameObject debris;
    public ParticleSystem dust;
    public GameObject crazyWhite;
    private GameObject[] cameras;
    /// <summary>
    /// Base dust emission; Update adds dustMod on top of it.
    /// </summary>
    private float defDust = 350f;
    public float dustMod;
    public Camera[] cameras2;
    public GameObject lotus;
    public Life playerLife;
    private int auxCount;
    public GameObject polaroids;
    private InterAction action;
    public bool lastCrazy;
    public Renderer lucymask;
    public GameObject bridgeHallucinate;

    private void Start()
    {
        this.action = base.transform.parent.GetComponent<InterAction>();
        this.dustMod = 0f;
        this.cameras = GameObject.FindGameObjectsWithTag("TerminalCameras");
        this.cam = Camera.main.GetComponent<Camera>();
        this.wcam = this.cam.transform.FindChild("WeaponCamera").GetComponent<Camera>();
        this.camColor = this.cam.GetComponent<AmplifyColorEffect>();
        this.wcamColor = this.wcam.GetComponent<AmplifyColorEffect>();
        this.save = base.transform.parent.GetComponent<SaveGame>();
        this.pulse = this.cam.GetComponent<PP_Pulse>();
        this.polaroids.SetActive(false);
        this.bridgeHallucinate.SetActive(false);
        this.lotus.SetActive(false);
    }

    private void Update()
    {
        if (this.action.ending)
        {
            this.rain.SetActive(false);
        }
        // Example: 300 seconds in this session plus a timePlayed of 900 gives 20 minutes.
        this.CrazyCheck((Time.timeSinceLevelLoad + this.save.timePlayed) / 60f);
        // The emission rate is written only when the target value changes.
        if (this.dust.emissionRate != this.defDust + this.dustMod)
        {
            this.dust.emissionRate = this.defDust + this.dustMod;
        }
        // Recounts the set auxThing flags every frame until the count is exactly eight, after
        // which the loop is skipped.
        if (this.auxCount != 8)
        {
            this.auxCount = 0;
            for (int i = 0; i < this.save.auxThing.Length; i++)
            {
                if (this.save.auxThing[i])
                {
                    this.auxCount++;
                }
            }
        }
        // The lastCrazy flag makes sure this episode starts only once.
        if (!this.lastCrazy && this.save.engineFinished == 1 && this.save.server[0] && this.save.server[1] && this.save.server[2] && this.auxCount >= 8)
        {
            this.LastCrazy();
        }
        if (this.save.goneCrazy == 1)
        {
            this.lucymask.enabled = false;
        }
    }

    private void LastCrazy()
    {
        this.lastCrazy = true;
        this.bridgeHallucinate.SetActive(true);
        this.polaroids.SetActive(true);
        // Cancelling first makes the new 90-second timer replace any pending one.
        base.CancelInvoke("StopRain");
        this.rain.SetActive(true);
        base.Invoke("StopRain", 90f);
        this.rain.gameObject.layer = 0;
        this.lotus.SetActive(true);
    }

    private void CrazyCheck(float minutesPlayed)
    {
        // When SaveHelper.mask is at least 16 and goneCrazy is set, the high level applies
        // whatever the time.
        if (SaveHelper.mask >= 16 && this.save.goneCrazy == 1 && !this.playerLife.isBlack)
        {
            if (this.curLevel < 2)
            {
                this.HighCrazy();
            }
            return;
        }
        else if (minutesPlayed > this.max)
        {
            if (this.save.goneCrazy == 1 && !this.playerLife.isBlack && this.curLevel < 2)
            {
                this.HighCrazy();
            }
            return;
        }
        else if (minutesPlayed > this.mid)
        {
            if (this.save.goneCrazy == 1 && !this.playerLife.isBlack && this.curLevel < 1)
            {
                this.MidCrazy();
            }
            return;
        }
        else if (minutesPlayed > this.min && this.curLevel < 0)
        {
            this.LowCrazy();
        }
    }

    private void LowCrazy()
    {
        UnityEngine.Object.Instantiate(this.crazyWhite);
        this.curLevel = 0;
        this.defDust = 500f;
        // The pulse is skipped only when distance is exactly 0.1; otherwise IncreasePulse raises
        // it.
        if (this.pulse.distance != 0.1)
        {
            base.StartCoroutine("IncreasePulse");
        }
    }

    private void MidCrazy()
    {
        UnityEngine.Object.Instantiate(this.crazyWhite);
        this.curLevel = 1;
        this.rain.gameObject.layer = 0;
        this.polaroids.SetActive(true);
        base.CancelInvoke("StopRain");
        this.rain.SetActive(true);
        base.Invoke("StopRain", 60f);
        this.defDust = 600f;
        if (this.pulse.distance != 0.1)
        {
            base.StartCoroutine("IncreasePulse");
        }
        this.cameras2[0].GetComponent<GlitchEffect>().enabled = true;
        this.cameras2[1].GetComponent<GlitchEffect>().enabled = true;
    }

    private void StopRain()
    {
        // The white flash plays only if rain was actually showing.
        if (rain.activeSelf)
        {
            UnityEngine.Object.Instantiate(this.crazyWhite);
        }
        this.rain.SetActive(false);
        this.polaroids.SetActive(false);
        this.cameras2[0].GetComponent<GlitchEffect>().enabled = false;
        this.cameras2[1].GetComponent<GlitchEffect>().enabled = false;
    }

    private void HighCrazy()
    {
        this.lotus.SetActive(true);
        GameObject[] terminalCameras = this.cameras;
        for (int i = 0; i < terminalCameras.Length; i++)
        {
            terminalCameras[i].GetComponent<GlitchEffect>().enabled = true;
        }
        this.cameras2[0].GetComponent<GlitchEffect>().enabled = true;
        this.cameras2[1].GetComponent<GlitchEffect>().enabled = true;
        UnityEngine.Object.Instantiate(this.crazyWhite);
        this.curLevel = 2;
        // Outside the last episode, the high level turns rain off; during it, the rain timer is
        // reset to 120 seconds.
        if (!this.lastCrazy)
        {
            this.rain.SetActive(false);
        }
        else
        {
            base.CancelInvoke("StopRain");
            base.Invoke("StopRain", 120f);
        }
        this.door.SetActive(true);
        UnityEngine.Object.Destroy(this.debris);
        this.defDust = 700f;
        if (this.pulse.distance != 0.1)
        {
            base.StartCoroutine("IncreasePulse");
        }
        // The camera picked by wcam.enabled blends to purpleGrade over five seconds, while the
        // other camera gets BlendAmount set to 1.
        if (this.wcam.enabled)
        {
            this.wcamColor.BlendTo(this.purpleGrade, 5f, null);
            this.camColor.BlendAmount = 1f;
        }
        else
        {
            this.camColor.BlendTo(this.purpleGrade, 5f, null);
            this.wcamColor.BlendAmount = 1f;
        }
        this.cameras2[0].GetComponent<GlitchEffect>().enabled = true;
        this.cameras2[1].GetComponent<GlitchEffect>().enabled = true;
    }

    private System.Collections.IEnumerator IncreasePulse()
    {
        // Adds 0.025 per second, so raising distance from 0 to 0.1 takes four seconds, and the
        // last frame may pass slightly beyond 0.1.
        while (this.pulse.distance < 0.1)
        {
            this.pulse.distance += Time.deltaTime * 0.025f;
            yield return null;
        }
    }
}
