/*
 * Mirrors the player's fireGuage on five charge-bar renderers and plays a charge sound followed by
 * a second clip. The AudioSource volume acts as a playing flag, where zero means idle. The first
 * frame with a positive gauge starts the charge clip and schedules PlaySound 1.1 seconds later. A
 * gauge of exactly zero cancels that call, stops playback and resets the volume.
 */
using UnityEngine;

public class GunCharge : MonoBehaviour
{
    public Renderer[] chargeBars;
    public vp_FPSPlayer player;
    public AudioClip charge;
    public AudioClip charge2;
    private AudioSource myAudio;

    private void Start()
    {
        this.myAudio = base.GetComponent<AudioSource>();
    }

    private void Update()
    {
        if (this.player.fireGuage > 0f && this.myAudio.volume == 0f)
        {
            this.myAudio.volume = 1f;
            this.myAudio.clip = this.charge;
            this.myAudio.Play();
            base.Invoke("PlaySound", 1.1f);
        }
        // Only an exact zero resets the sound; a gauge that falls to a small positive value leaves
        // it playing.
        if (this.player.fireGuage == 0f)
        {
            base.CancelInvoke("PlaySound");
            this.myAudio.Stop();
            this.myAudio.volume = 0f;
        }
        // Bars light at steps of 0.2: a gauge of 0.65 enables bars 0 to 2 and hides bars 3 and 4.
        // chargeBars must hold at least five entries.
        if (this.player.fireGuage >= 0.2f)
        {
            this.chargeBars[0].enabled = true;
        }
        else
        {
            this.chargeBars[0].enabled = false;
        }
        if (this.player.fireGuage >= 0.4f)
        {
            this.chargeBars[1].enabled = true;
        }
        else
        {
            this.chargeBars[1].enabled = false;
        }
        if (this.player.fireGuage >= 0.6f)
        {
            this.chargeBars[2].enabled = true;
        }
        else
        {
            this.chargeBars[2].enabled = false;
        }
        if (this.player.fireGuage >= 0.8f)
        {
            this.chargeBars[3].enabled = true;
        }
        else
        {
            this.chargeBars[3].enabled = false;
        }
        if (this.player.fireGuage >= 1f)
        {
            this.chargeBars[4].enabled = true;
        }
        else
        {
            this.chargeBars[4].enabled = false;
        }
    }

    private void PlaySound()
    {
        // Switches to charge2 and restarts playback; the call is skipped if the gauge returned to
        // zero first.
        this.myAudio.clip = this.charge2;
        this.myAudio.Play();
    }
}
