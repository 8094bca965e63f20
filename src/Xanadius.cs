using UnityEngine;

/// <summary>
/// Controls the player ship: movement within screen margins, held-button firing, and death. Bullets
/// are parented under shotholder, so death can hide them all at once. The static enemiesKilled
/// counter is reset on Start, raised by XanEnemy and compared on death with the PlayerPrefs best.
/// Collisions and triggers both go through TakeHit, which ignores hits after death and from
/// same-named objects. Once dead, the end menu and cursor are shown and Jump reloads the level.
/// </summary>
public class Xanadius : MonoBehaviour
{
public float shipSpeed = 40f;

public Vector3 shipSize;
private Vector3 pos;
public Camera cam; 
private float m_timer;
public float shotRate = 0.5f;
public GameObject shipBullet;
public Transform shotPoint;
public GUIText score;
public GUIText best;
public GUIText deadText;
private GameObject shotholder;
public GameObject endMenu;

public static int enemiesKilled = 0;
public GameObject explosion;
public bool dead;

void Awake ()
{


}

void Start()
{
enemiesKilled = 0;
transform.FindChild("Dome").GetComponent<Renderer>().enabled = true;
transform.FindChild("Astronaut").GetComponent<Renderer>().enabled = true;
GetComponent<Renderer>().enabled = true;
GetComponent<Collider>().enabled = true;
shotholder = new GameObject();
Application.targetFrameRate = 60;
}

void Update ()
{
	if(!dead)
	{
	endMenu.SetActive(false);
	Cursor.lockState = CursorLockMode.Locked;
	Cursor.visible = false;
	ShipMoveControls();
	ShipShootControls();
	deadText.enabled = false;
	 	// Pausing ends the run by calling TakeHit with null, which skips the name check and the
	 	// destroy.
	 	if(Input.GetKeyDown(KeyCode.Escape) || cInput.GetKeyDown("Pause")){TakeHit(null);}
	}else{
	endMenu.SetActive(true);
	Cursor.lockState = CursorLockMode.None;
	Cursor.visible = true;
	deadText.enabled = true;
		if(cInput.GetKeyDown("Jump") || Input.GetKeyDown(KeyCode.Joystick5Button3))
		{
		Application.LoadLevel(Application.loadedLevelName);
		}
	}
	
	DebugKeys();
	
	UpdateScore();
}

void UpdateScore()
{
	score.text = "Score: "+enemiesKilled;
	best.text = "Best: "+PlayerPrefs.GetInt("XanEnemiesKilled");
}

void ShipMoveControls()
{
	float z = 100f;
	pos = this.transform.position;
	// qwerty set to 1 reads the cInput axes; otherwise it reads the Horizontal2 and Vertical2
	// axes, and both paths add HMove and VMove.
	if(OptionsMenu.qwerty == 1)
	{
	// The /2f*2f cancels out. The x step works out to (h - HMove) * shipSpeed, so the two inputs
	// push in opposite directions.
	pos += new Vector3((-cInput.GetAxis("Horizontal")+((Input.GetAxis("HMove")/2f) * 2f)) * -shipSpeed * Time.deltaTime , (-cInput.GetAxis("Vertical")+((Input.GetAxis("VMove")/2f)*2f))*shipSpeed*Time.deltaTime, 0);
	}else{
	pos += new Vector3((-Input.GetAxis("Horizontal2")+((Input.GetAxis("HMove")/2f)*2f)) * -shipSpeed * Time.deltaTime, (-Input.GetAxis("Vertical2")+((Input.GetAxis("VMove")/2f)*2f))*shipSpeed*Time.deltaTime, 0);
	}
	this.transform.position = pos;
	Vector3 screenBounds = cam.ScreenToWorldPoint (new Vector3 (Screen.width, Screen.height, z));
	// Clamps the ship with uneven margins: 20 on the left, 35 on the right, 30 at the bottom and
	// 10 at the top.
	this.transform.position = new Vector3(Mathf.Clamp(this.transform.position.x, -screenBounds.x+20, screenBounds.x-35), Mathf.Clamp(this.transform.position.y, -screenBounds.y+30, screenBounds.y-10), this.transform.position.z);
}

void ShipShootControls ()
{
		if(cInput.GetKey("Jump") || cInput.GetKey("Shoot") || Input.GetKey(KeyCode.Joystick5Button2))
		{
		if(m_timer <= 0)
		{
		GameObject tempShot;
		tempShot = Instantiate(shipBullet, shotPoint.position, Quaternion.Euler(new Vector3(0,0,90))) as GameObject;
		tempShot.transform.parent = shotholder.transform;
		m_timer = shotRate;
    	
    	}
		}
    	// The timer runs down whether or not fire is held, so a tap after a pause fires at once,
    	// and holding fires once per shotRate.
    	m_timer -= Time.deltaTime;
    	
}

void DebugKeys()
{
	if(Application.isEditor || InterAction.isBug)
	{

		if(Input.GetKeyDown(KeyCode.M))
		{
		AudioListener.volume = 1 - AudioListener.volume;
		}

		if(Input.GetKeyDown(KeyCode.Delete))
		{
		PlayerPrefs.SetInt("XanEnemiesKilled", 0);
		}
	}
}

void TakeHit (GameObject hit)
{
if(dead) return;
// Ignores objects named like the ship, such as bullets whose me matches its name.
if(hit!=null && hit.transform.name == transform.name)
{
return;
}

if(hit!=null)Destroy(hit);

	GameObject exp = Instantiate(explosion, transform.FindChild("Center").position, Quaternion.identity) as GameObject;
	exp.AddComponent<Rigidbody>();
	exp.GetComponent<Rigidbody>().useGravity = false;
	exp.GetComponent<Rigidbody>().AddForce(Vector3.right * 500);
	transform.GetComponent<Renderer>().enabled = false;
	deadText.text = "Game Over\n<size=30> Your Score: "+enemiesKilled+"</size>";
	// Only a strictly higher count replaces the saved best, and the message changes to match.
	if(enemiesKilled > PlayerPrefs.GetInt("XanEnemiesKilled"))
	{
	 	PlayerPrefs.SetInt("XanEnemiesKilled", enemiesKilled);
	 	deadText.text = "Game Over\n<size=30> New High Score: "+enemiesKilled+"</size>";
	}
	transform.FindChild("Dome").GetComponent<Renderer>().enabled = false;
	transform.FindChild("Astronaut").GetComponent<Renderer>().enabled = false;
	GameObject.Find("Ship_Exterior").SetActive(false);
	GetComponent<Collider>().enabled = false;
	GetComponent<Renderer>().enabled = false;
	shotholder.SetActive(false);
	GetComponent<AudioSource>().Stop();
	// dead is set last; the guard at the top of TakeHit then stops any more hits.
	dead = true;
}

void OnTriggerEnter (Collider other)
{
TakeHit(other.gameObject);
}

void OnCollisionEnter (Collision other)
{
TakeHit(other.gameObject);
}
}
