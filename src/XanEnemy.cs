/*
 * Drives a shooting enemy. Start places it off the right edge with a random path, and each frame
 * it follows that path through the iTween tracker. Its parent object drifts left, and it shoots
 * once it is on screen. Start is called again to recycle the enemy when it leaves on the left or
 * is killed. A kill counts toward Xanadius.enemiesKilled and may spawn one extra enemy by
 * difficulty chance.
 */
using UnityEngine;

public class XanEnemy : MonoBehaviour
{
public int lives = 2;
public float explodeForce = 2000;
public float speed = 0.01f;
public float shotRate = 0.5f;
public bool spawnAnother = true;

public GameObject explosion;
private float pathProgress;
public Vector3[] pth;
public Camera cam;
private bool derp;
public GameObject tracker;
public GameObject mommy;
private float m_timer;
public GameObject shipBullet;
public Transform shotPoint;
public GameObject enemy;

private Vector3 screenBounds;
private Xanadius xan;
private int diffi;

void Start()
{
// Delay before the first shot, between 0 and 2 s.
m_timer = Random.value+Random.value;

xan = GameObject.FindGameObjectWithTag("Player").GetComponent<Xanadius>();
if(!tracker) tracker = new GameObject();
tracker.transform.name = "tracker";
if(!mommy) mommy = new GameObject();
mommy.transform.name = "XanEnemyParent";
mommy.transform.position = Vector3.zero;
this.transform.parent = mommy.transform;
cam = GameObject.Find("XanadiusCamera").GetComponent<Camera>();
screenBounds = cam.ScreenToWorldPoint (new Vector3 (Screen.width-100, Screen.height-100, 100));

for(int i=0;i<pth.Length;i++)
{
// Path points fall in the right part of the screen, between a third and all of the way to the
// right edge.
pth[i].x = Random.Range(screenBounds.x/1.5f,screenBounds.x);
pth[i].y = Random.Range(-screenBounds.y, screenBounds.y);
pth[i].z = 100;
}
// Starts half a screen width past the right edge, at the height of the first path point.
transform.position = new Vector3(screenBounds.x+screenBounds.x/2, pth[0].y, 100);
transform.name = "XanEnemy";

shotPoint = transform.FindChild("Center");
// Lives are reset to 1 each time, overriding the inspector value.
lives = 1;
diffi = PlayerPrefs.GetInt("TheDifficulty");
if(diffi == 1)
{
shotRate = 2f;
}else if(diffi == 2)
{
shotRate = 1f;
}else if(diffi == 3)
{
shotRate = 0.5f;
}else
{
shotRate = 1;
}
}

void Update () 
{
	// Enemies stay still for the first 2 s after the level loads.
	if(Time.timeSinceLevelLoad<2)
	{
	return;
	}
	Vector3 newPosition;
	Vector3 tPos = transform.position;

	// derp is never cleared, even by Start, so an enemy keeps shooting after it has first come
	// within x < 100.
	if(tPos.x < 100)
	{
	derp = true;
	}

	if(pathProgress >= 1) pathProgress = 0;
	// Progress wraps from 1 back to 0, so the path loops; with speed 0.01 one loop takes 100 s.
	iTween.PutOnPath(tracker, pth, pathProgress+=(speed*Time.deltaTime));
	
	// Eases toward the tracker at a rate of speed*100 per second, which is 1 with the default
	// speed.
	newPosition = Vector3.Lerp(this.transform.localPosition, tracker.transform.position, (speed*100) * Time.deltaTime);
	
	this.transform.localPosition = newPosition;

	Vector3 tempPos = mommy.transform.position;
	// Drifts the parent left by speed*1000 per second, 10 units/s by default, which carries the
	// looping path across the screen.
	tempPos.x -= (speed*1000) * Time.deltaTime;
	mommy.transform.position = tempPos;
	
	if(derp)
	{
		Shoot();	
	}
	if(transform.position.x<-screenBounds.x+-50 && !xan.dead)
	{
	Start();
	}

}

void Shoot ()
{
		if(m_timer <= 0)
		{
		Instantiate(shipBullet, shotPoint.position, Quaternion.Euler(new Vector3(0,0,90)));
		// The next shot comes after shotRate plus a random 0 to 2 s.
		m_timer = shotRate+(Random.value+Random.value);
    	
    	}
    	m_timer -= Time.deltaTime;
}

void TakeHit (GameObject other)
{
	lives--;
	if(enabled && other!=null) Destroy(other);
	if(lives <= 0)
	{
	KillMe();
	}
}

void KillMe ()
{
	this.lives = 1;
	GameObject exp = Instantiate(explosion, transform.FindChild("Center").position, Quaternion.identity) as GameObject;
	exp.AddComponent<Rigidbody>();
	exp.GetComponent<Rigidbody>().useGravity = false;
	exp.GetComponent<Rigidbody>().AddForce(Vector3.right *(-40 * 50));
	Xanadius.enemiesKilled+=1;
	// Chance grows with difficulty; difficulty 3 gives 0.3.
	float spawnChance = 0.1f * float.Parse(diffi.ToString());
	if(Random.value<spawnChance)
	{
		if(spawnAnother)
		{
		GameObject newEnemy = Instantiate(enemy);
		newEnemy.GetComponent<XanEnemy>().spawnAnother = false;
		print ("spawning new");
		}else
		print ("want to spawn but can't");
	}
	// An enemy that was spawned as an extra has a 50% chance of being destroyed 1 s after each
	// kill.
	if(!spawnAnother)
	{
	if(Random.value<0.5f)
	{
	Destroy(this.gameObject, 1);
	}
	}
	Start();
}

void OnCollisionEnter (Collision other)
{
other.gameObject.GetComponent<Rigidbody>().AddForce(Vector3.up * 1000);
}
}
