/*
 * Casts a 2-unit ray forward each frame and tints two eye materials by what it hits: red with a
 * low-pitched sound for the object named _Player, yellow with a high-pitched sound for anything
 * but DetectCol, and the default colour when nothing is hit.
 */
using UnityEngine;

public class ScannerEye : MonoBehaviour {

    public Transform audiolog;

    public Vector3 newPos;
    RaycastHit hit;

    public Renderer thing;
    public Renderer thing2;

  
    public Color redCol;
    public Color defCol;
    public Color yelCol;

    public GameObject whiteOpen;

	void Start () {
	}
	
	// Update is called once per frame
    void Update()
    {
        if (Physics.Raycast(transform.position, transform.forward, out hit, 2, LayerMaskHelper.EverythingBut(8)))
        {
            if (hit.transform.name.CompareTo("_Player") == 0)
            {
                // Checking the current colour first means the sound plays once on turning red, not
                // every frame.
                if (thing.materials[5].color != redCol)
                {
                    thing.materials[5].color = redCol;
                    thing2.materials[3].color = redCol;
                    
                   
                        GetComponent<AudioSource>().pitch = 0.5f;
                        GetComponent<AudioSource>().Play();

                }
            }
            else if(hit.transform.name.CompareTo("DetectCol") != 0)
            {
                if (thing.materials[5].color != yelCol)
                {
                    GetComponent<AudioSource>().pitch = 1.5f;
                    GetComponent<AudioSource>().Play();

                    thing.materials[5].color = yelCol;
                    thing2.materials[3].color = yelCol;
                }
            }
        }
        else 
        {
            if (thing.materials[5].color != defCol)
            {
                // Only a change from red back to default, meaning the player has left the beam,
                // spawns whiteOpen; clearing the field makes this happen once, and SeenLog records
                // it.
                if (whiteOpen != null && thing.materials[5].color == redCol)
                {
                    Instantiate(whiteOpen);
                    whiteOpen = null;
                    PlayerPrefs.SetInt("SeenLog", 1);
                }


                thing2.materials[3].color = defCol;
                thing.materials[5].color = defCol;

            
            
            }
        }
    }
}
