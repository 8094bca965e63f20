/*
 * Flickers a light in a loop. The coroutine turns the Light and VolumetricLight off for waitTime,
 * on for waitTime2, then off again. When matFlicker is set, it also sets a material to color while
 * off and to newColor while on. go is read only at the top of each cycle. With isDead, the loop
 * ends once the parent's Animation is disabled, leaving newColor and removing this component.
 */
using UnityEngine;
using System.Collections;

public class Flicker : MonoBehaviour
{

    public float waitTime = 1;
	public float waitTime2 = .1f;
    public Color color = Color.white;
    public Color newColor = new Color(0.068f, 0.068f, 0.068f, 1);
    public bool matFlicker;
    public int index;
    public bool go = true;
    public bool isDead;

    public float speed;

    IEnumerator Start () 
    {
        while (go)
        {
            
            // Each component is checked, so objects may have either light type or neither.
            if(GetComponent<Light>())
            {
                GetComponent<Light>().enabled = false;
            }

            if(GetComponent<VolumetricLight>())
            {
                GetComponent<VolumetricLight>().enabled = false;
            }

            if(matFlicker)
            {
                // index selects which of the renderer's materials changes color and must lie
                // within that array.
                GetComponent<Renderer>().materials[index].color = color;
            }
            
			yield return new WaitForSeconds (waitTime);
            
            if (GetComponent<Light>())
            {
                GetComponent<Light>().enabled = true;
            }

            if (GetComponent<VolumetricLight>())
            {
                GetComponent<VolumetricLight>().enabled = true;
            }

            if(matFlicker)
            {
                GetComponent<Renderer>().materials[index].color = newColor;
            }

            yield return new WaitForSeconds (waitTime2);

            if(GetComponent<Light>())
            {
                GetComponent<Light>().enabled = false;
            }
            if(GetComponent<VolumetricLight>())
            {
                GetComponent<VolumetricLight>().enabled = false;
            }

            if(matFlicker)
            {
                GetComponent<Renderer>().materials[index].color = color;
            }

            // isDead requires a parent with an Animation component.
            if(isDead && transform.parent.GetComponent<Animation>().enabled == false)
            {
                GetComponent<Renderer>().materials[index].color = newColor;
                Destroy(this);
                break;
            }
        }
        
    }

    void Update()
    {
        if (speed > 0 && Time.timeScale == 1)
        {
            // A positive speed ping-pongs intensity between 0 and 0.5; unlike the coroutine, this
            // assumes a Light exists.
            GetComponent<Light>().intensity = Mathf.PingPong(Time.time * speed, 0.5f);
        }
    }

}
