/*
 * Fades every AudioSource that shares an object with a child AudioLowPassFilter, up while near is
 * set and down otherwise, muting a source once it reaches zero. near is set by TurnOn and TurnOff
 * and their delayed forms, or by FakeUpdate from the vertical gap to the player. The player's
 * goFast flag forces near off every frame. Awake expects the main camera to sit under the player
 * object that carries Life.
 */
using UnityEngine;

public class HeightAudio : MonoBehaviour
{
    private Transform player;
    private Transform thisTransform;
    private bool near;
    private float dist;
    private AudioLowPassFilter[] aud;
    private Life playerLife;

    private void Start()
    {
    }

    private void Awake()
    {
        this.player = Camera.main.transform.parent.transform;
        this.playerLife = this.player.GetComponent<Life>();
        this.thisTransform = base.transform;
        // The search includes inactive children.
        this.aud = base.GetComponentsInChildren<AudioLowPassFilter>(true);
    }

    private void Update()
    {
        if (this.playerLife.goFast)
        {
            this.near = false;
        }
        if (!this.near)
        {
            AudioLowPassFilter[] filters = this.aud;
            for (int i = 0; i < filters.Length; i++)
            {
                AudioLowPassFilter filter = filters[i];
                // At 0.35 per second, a source at full volume takes about 2.9 seconds to reach
                // zero, and it is muted at that point.
                filter.GetComponent<AudioSource>().volume = filter.GetComponent<AudioSource>().volume - 0.35f * Time.deltaTime;
                if (filter.GetComponent<AudioSource>().volume <= 0f)
                {
                    filter.GetComponent<AudioSource>().mute = true;
                }
            }
            return;
        }
        else
        {
            AudioLowPassFilter[] filters = this.aud;
            for (int j = 0; j < filters.Length; j++)
            {
                AudioLowPassFilter filter = filters[j];
                filter.GetComponent<AudioSource>().volume = filter.GetComponent<AudioSource>().volume + 0.35f * Time.deltaTime;
                if (filter.GetComponent<AudioSource>().volume > 0f)
                {
                    filter.GetComponent<AudioSource>().mute = false;
                }
            }
            return;
        }
    }

    private void FakeUpdate()
    {
        // Only height counts here. A gap of more than 10 units makes near false, and more than 20
        // also enables the filters and sets the volume to zero at once instead of fading.
        this.dist = this.thisTransform.position.y - this.player.position.y;
        this.dist = Mathf.Abs(this.dist);
        if (this.dist > 10)
        {
            this.near = false;
        }
        else
        {
            this.near = true;
        }
        if (this.dist > 20)
        {
            AudioLowPassFilter[] filters = this.aud;
            for (int i = 0; i < filters.Length; i++)
            {
                AudioLowPassFilter filter = filters[i];
                filter.enabled = true;
                filter.GetComponent<AudioSource>().volume = 0f;
            }
        }
    }

    private void TurnOn()
    {
        this.near = true;
    }

    private void TurnOff()
    {
        this.near = false;
    }

    private void DelayTurnOn()
    {
        // Turning on waits 0.2 seconds and turning off waits 2 seconds, so sound returns quickly
        // and fades out late.
        base.Invoke("TurnOn", 0.2f);
    }

    private void DelayTurnOff()
    {
        base.Invoke("TurnOff", 2f);
    }
}
