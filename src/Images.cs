/*
 * Shows a fixed texture from stay on one material slot, then after one second turns this script
 * off. When it is enabled again, Update cycles through frames at framesPerSecond with a random
 * texture offset each frame. go stays true after the first switch-off, so re-enabling animates at
 * once.
 */
using System;
using UnityEngine;

public class Images : MonoBehaviour
{
    public Texture2D[] frames;
    public float framesPerSecond = 10f;
    public int ind;
    public Texture2D[] stay;
    public int currentImage;
    private bool go;

    private void Awake()
    {
        base.GetComponent<Renderer>().materials[this.ind].mainTexture = this.stay[this.currentImage];
        base.Invoke("AudioOff", 1f);
    }

    private void AudioOff()
    {
        if (base.GetComponent<AudioSource>() && base.GetComponent<AudioSource>().enabled)
        {
            base.GetComponent<AudioSource>().enabled = false;
            // Toggling the AudioSource off and on stops any playing sound.
            base.GetComponent<AudioSource>().enabled = true;
        }
        this.go = true;
        base.enabled = false;
    }

    public void Next()
    {
        // Wraps to 0 after the last entry of stay: with three entries the index goes 0, 1, 2, 0.
        if (this.currentImage >= this.stay.Length - 1)
        {
            this.currentImage = 0;
            return;
        }
        else
        {
            this.currentImage++;
            return;
        }
    }

    private void Update()
    {
        if (!this.go)
        {
            return;
        }
        float frame = Time.time * this.framesPerSecond;
        // Example: at 2.35 seconds and 10 fps with 8 frames, 23.5 mod 8 gives 7.5, which is
        // truncated to frame 7.
        frame = frame % (float)this.frames.Length;
        base.GetComponent<Renderer>().materials[this.ind].mainTexture = this.frames[(int)frame];
        base.GetComponent<Renderer>().materials[this.ind].mainTextureOffset = new Vector2(UnityEngine.Random.value, UnityEngine.Random.value);
    }
}
