/*
 * Fades a full-screen texture in and back out. The coroutine adds colorDegen to the alpha every
 * colorRate seconds until it exceeds 1, sets halfway, waits delayTime, then subtracts until the
 * alpha drops below 0. With the defaults, each half takes about 100 steps, each lasting at least
 * one frame.
 */
using UnityEngine;
using System.Collections;

public class EyeCloseOpen : MonoBehaviour
{

    public Texture2D face;
    public float colorDegen = .01f;
    float colorRate = .01f;
    public bool stop = true;
    float derp = 0f;
    Color derp2;
    public bool halfway = false;
    bool delay = true;
    public float delayTime = .5f;

    IEnumerator Start()
    {

        while (true)
        {
            //because speed calls var every frame
            derp += colorDegen;
            yield return new WaitForSeconds(colorRate);

            if (derp > 1)
            {
                break;
            }
        }

        halfway = true;

        if(delay)
        {
            yield return new WaitForSeconds(delayTime);
        }

        while (true)
        {
            //because speed calls var every frame
            derp -= colorDegen;
            yield return new WaitForSeconds(colorRate);

            if (derp < 0)
            {
                break;
            }
        }


        // Without stop, the object remains after the fade, still drawing each GUI pass.
        if (stop)
        {
            Destroy(this.gameObject);
        }
    }

    void OnGUI()
    {
        derp2 = new Color(GUI.color.r, GUI.color.g, GUI.color.b, derp);


        GUI.color = derp2;

        GUI.depth = -1000;

        GUI.DrawTexture(new Rect(0, 0, Screen.width + 1, Screen.height), face);
    }
}
