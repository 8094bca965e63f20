/*
 * Fades a full-screen texture out from opaque. After an optional delayTime wait, the coroutine
 * lowers the alpha from 1 by colorDegen times 100 per second, which is one second with the
 * default.
 */
using UnityEngine;
using System.Collections;

public class EyeOpen : MonoBehaviour
{

    public Texture2D face;
    public float colorDegen = .01f;
    float derp = 1f;
    Color tempColor;

    public bool delay;
    public float delayTime = 2.5f;

    public bool waitAudio = false;

    IEnumerator Start()
    {

        colorDegen *= 100;

        if (delay)
        {
            yield return new WaitForSeconds(delayTime);
        }

        while (derp > 0)
        {
            //because speed calls var every frame
            derp -= colorDegen * Time.deltaTime;

            yield return null;
        }
    }

    void Update()
    {
        if (waitAudio && GetComponent<AudioSource>().isPlaying)
        {
            return;
        }

        // The object is destroyed half a second after the alpha falls below 0, but not while
        // waitAudio holds it as the AudioSource plays.
        if (derp < 0)
        {
            Destroy(this.gameObject, 0.5f);
        }

        // When timeScale is not 1, an alpha above 0.5 drops to 0.05 and OnGUI skips drawing.
        if (Time.timeScale != 1 && derp > .5f)
        {
            derp = .05f;
        }
    }

    void OnGUI()
    {
        if (Time.timeScale != 1)
        {
            return;
        }
        tempColor = new Color(GUI.color.r, GUI.color.g, GUI.color.b, derp);

        GUI.color = tempColor;

        GUI.depth = -1000;

        GUI.DrawTexture(new Rect(0, 0, Screen.width + 1, Screen.height), face);
    }
}
