/*
 * Fades a full-screen texture in by raising its alpha, derp, from 0 to above 1. colorDegen is
 * scaled by 100, so the default 0.01 gives a fade of about one second. Afterwards Update destroys
 * the object if stop is set, or otherwise loads levelToLoad while in currentLevel.
 */
using UnityEngine;
using System.Collections;

public class EyeClose : MonoBehaviour
{

    public Texture2D face;
    public float colorDegen = .01f;
    public float derp = 0f;
    Color derp2;
    
    public string currentLevel;
    public string levelToLoad;
    public bool wantToLoad = false;

    public bool stop = true;
    public bool finishGame = false;

    IEnumerator Start()
    {

        colorDegen *= 100;

        while (derp < 1)
        {
            //because speed calls var every frame
            derp  += colorDegen*Time.deltaTime;
            yield return null;
        }


        if (finishGame)
        {
            yield return new WaitForSeconds(1f);
            
            // Disabling the component ends its Update and OnGUI calls.
            this.enabled = false;
        }
    }

    void Update()
    {

        if (derp > 1 && stop)
        {
            Destroy(this.gameObject);
        }

        if (derp > 1 && !stop && wantToLoad)
        {
            if(Application.loadedLevelName == currentLevel)
            {
                Application.LoadLevel(levelToLoad);
            }
        }
    }

    void OnGUI()
    {
        derp2 = new Color(GUI.color.r, GUI.color.g, GUI.color.b, derp);


        GUI.color = derp2;

        // A depth of -1000 draws this overlay in front of other OnGUI output.
        GUI.depth = -1000;

        GUI.DrawTexture(new Rect(0, 0, Screen.width + 1, Screen.height), face);
    }
}
