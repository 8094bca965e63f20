/*
 * Plays the sphere's song and a pulsing fisheye near the player, but only while Life is black or
 * the hallucination level is 2 or more. Otherwise it mutes, zeroes bounce and disables the
 * fisheye.
 */
using UnityEngine;

public class SphereSing : MonoBehaviour
{
    public AudioSource[] sounds;
    public Transform player;
    public Life playerLife;
    public float speed = 1f;
    public AudioSource artfact;
    public float fishDist = 10f;
    public float soundDist = 15f;
    public float bounce;
    public Fisheye fish;
    public HallucinateEffects hfx;
    public float singLerp = 5f;
    // Update is called once per frame
    void Update()
    {
        if (!playerLife.isBlack && hfx.curLevel < 2)
        {
            sounds[0].mute = true;
            bounce = 0f;
            fish.enabled = false;
            return;
        }

        fish.strengthX = Mathf.Lerp(fish.strengthX, bounce, singLerp * Time.deltaTime);
        fish.strengthY = Mathf.Lerp(fish.strengthY, bounce, singLerp * Time.deltaTime);

        if (sounds[0].isPlaying == false)
        {
            sounds[0].Play();
            artfact.Play();
        }
        // Squared distance is compared with the squared ranges, so soundDist 15 gives 225.
        float dist = (player.position - transform.position).sqrMagnitude;
        if (dist < soundDist * soundDist)
        {
            sounds[0].mute = false;
        }
        else
        {
            sounds[0].mute = true;
        }

        if (dist < fishDist * fishDist)
        {
            fish.enabled = true;
            // Swings between 0 and 0.25. Outside fishDist, bounce decays at 1 per second while the
            // fisheye stays enabled.
            bounce = Mathf.PingPong(Time.time  * speed, 0.25f);
        }
        else
        {
            if (bounce > 0f)
            {
                 bounce -= 1f * Time.deltaTime;
            }
        }

    }
}
