/*
 * Moves a zombie toward TheMan while the Arcade is playing, and destroys it when play stops or
 * initials entry starts. Its speed comes from the saved difficulty, plus one while the crown is
 * active, and a king is fixed at 7. Zombies other than the king play random clips through the
 * cabinet when near the man. A king knocks over Tree objects it hits.
 */
using UnityEngine;

public class Zambie : MonoBehaviour
{
public float speed = 1;
private Transform man;
private Transform thisTransform;
private float dist;
private int diffi = 1;
private Arcade arcade;
public AudioClip[] clips;
public bool isKing = false;

void Awake ()
{
thisTransform = this.transform;
man = GameObject.Find("TheMan").transform;
arcade = GameObject.Find("_Game").GetComponent<Arcade>();
transform.name = "Zambie";
diffi = PlayerPrefs.GetInt("TheDifficulty");
// Difficulty 3 or 4 gives speed 4, 2 gives 3, 1 gives 2 and 0 gives 1; any other value keeps the
// field value.
if(diffi == 4) speed = 4f; 	
if(diffi == 3) speed = 4f;
else if(diffi == 2) speed = 3f;
else if(diffi == 1) speed = 2f;
else if(diffi == 0) speed = 1f;
if(arcade.crown.activeSelf) speed+=1;
if(isKing)
{
speed = 7f;	
	if(arcade.crown.activeSelf)
	{
	GameObject.Find("Crown").GetComponent<Renderer>().enabled = false;
	}
}

if(!isKing)
{
	// The first repeat starts at a random time from 0 to 50 s; under 5 also queues one extra clip
	// within 1 to 11 s.
	float time = 50 * Random.value;
	if(time<5) Invoke("DoPlayNow", 10 * Random.value+1);
	InvokeRepeating("PlaySound", time, 10f);
	PlaySound(); 
}
}

void Start()
{
	// Calls itself until the zombie is at least 50 units from the man, stepping 1 unit away from
	// the origin on x and z each time.
	if(Vector3.Distance(man.position, thisTransform.position)<50)
	{
		Vector3 tPos = transform.position;
		if(tPos.z > 0) tPos.z+=1;
		else tPos.z -= 1;
		if(tPos.x > 0) tPos.x+=1;
		else tPos.x -= 1;
		transform.position = tPos;
		Start();	
	}
}

void DoPlayNow ()
{
int r = Random.Range(0, clips.Length);
arcade.cabinet.GetComponent<AudioSource>().PlayOneShit(clips[r], AudioListener.volume, -0.75f);
}

void Update () 
{
	if(arcade.isPlaying)
	{
	thisTransform.Translate(Vector3.forward * Time.deltaTime * speed);
	
		if(speed > 0)
		{
		thisTransform.LookAt(man.position);
		}
	}else
	{
	Destroy(this.gameObject);
	}

// && binds tighter than ||, so typing initials always removes the zombie, while Space does so only
// in the editor or when InterAction.isBug is set.
if(ArcadeInput.isTyping || Input.GetKeyDown(KeyCode.Space) && (InterAction.isBug || Application.isEditor)){Destroy(this.gameObject);}
}

void PlaySound ()
{
	float dist = Vector3.Distance(man.position, thisTransform.position);
	// Clips play only within 15 units of the man.
	if(dist<15)
	{
	int r = Random.Range(0, clips.Length);
	arcade.cabinet.GetComponent<AudioSource>().PlayOneShit(clips[r], AudioListener.volume, -0.75f);
	}
}

void OnCollisionEnter (Collision other)
{
	if(isKing)
	{
	if(other.transform.name == "Tree")
		{
		if(other.transform.GetComponent<AudioSource>()&&!other.rigidbody.useGravity)
		{
			other.transform.GetComponent<AudioSource>().Play();	
			// Turns the tree's second collider solid so that the falling tree can land.
			other.transform.GetComponents<Collider>()[1].isTrigger = false;
		}
		// Frees the tree's constraints and gravity, then pushes it up and forward so that it
		// topples.
		other.rigidbody.constraints = RigidbodyConstraints.None;
		other.rigidbody.useGravity = true;
		other.rigidbody.AddRelativeForce(Vector3.up * 50);
		other.rigidbody.AddRelativeForce(this.transform.forward * 50);
		}
	}
}
}
