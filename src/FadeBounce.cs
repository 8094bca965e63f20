/*
 * Pulses the alpha of a color on a TextMesh or on the renderer's material, ping-ponging between 0
 * and maxT at speed. Update skips the work while the main camera is more than 50 units from
 * cabinet. When checkGo is set, it also skips the work while the renderer is off screen, which the
 * visibility callbacks track.
 */
using UnityEngine;

public class FadeBounce : MonoBehaviour
{

    public float speed = 1.0f;
    public float maxT = 1f;
    public bool isTextMesh;
    TextMesh textMesh;
    Renderer thisRenderer;
    public bool checkd;

    public Transform player;
    public Transform cabinet;

    bool go;

    public bool checkGo;

    public Color theColor = Color.white;

    public bool isWhite = true;

    void Start()
    {
        // isWhite overrides any inspector color with white.
        if (isWhite)
        {
            theColor = Color.white;
        }

        if (isTextMesh)
        {
            textMesh = GetComponent<TextMesh>();
        }

        thisRenderer = GetComponent<Renderer>();

        // Without a cabinet, distance is measured from this object.
        if (cabinet == null)
        {
            cabinet = transform;
        }

        player = Camera.main.transform;
        checkd = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (checkd)
        {
            // 2500 is 50 squared, so this compares distance against 50 units without a square
            // root.
            if ((player.position - cabinet.position).sqrMagnitude > 2500)
            {
                return;
            }

        } 
        
        if(!go && checkGo)
        {
            return;
        }
        theColor.a = Mathf.PingPong(Time.time * speed, maxT);
        if (isTextMesh)
        {
            textMesh.color = theColor;
        }

        else
        {
            // Renderer.material gives this renderer its own material instance, so objects sharing
            // the material are not changed.
            thisRenderer.material.color = theColor;
        }
    }

    void OnBecameVisible()
    {
        if (checkGo)
        {
            go = true;
        }
    }

    void OnBecameInvisible()
    {
        if (checkGo)
        {
            go = false;
        }
    }
}
