/*
 * Moves a bullet right with a single force at spawn and takes on the name in me. It dies after 10
 * s or once past the right screen edge. It sends TakeHit to anything it enters whose name differs
 * from its own.
 */
using UnityEngine;

public class XanBullet : MonoBehaviour
{
public float force = 200;
public string me;

void Start ()
{
// Naming the bullet after its shooter lets both the bullet and Xanadius.TakeHit skip same-named
// targets.
transform.name = me;
GetComponent<Rigidbody>().AddForce(Vector3.right * force);
Destroy(this.gameObject, 10f);
}

void Update () 
{
Vector3 screenBounds = Camera.main.ScreenToWorldPoint (new Vector3 (Screen.width, Screen.height, 100));
	if(transform.position.x>screenBounds.x)
	{
	Destroy(this.gameObject);
	}
}

void OnTriggerEnter (Collider other)
{
if(other.name!=me)
{
other.SendMessage("TakeHit", this.gameObject, SendMessageOptions.DontRequireReceiver);
}
}
}
