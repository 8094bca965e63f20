/*
 * Runs a flap-and-dodge minigame. The bot waits, with gravity off, until the first key press.
 * After that, each key press resets its velocity and pushes it up. SpawnThings sends obstacles
 * left at a rate set by the saved difficulty. Trigger hits either kill the bot or schedule a
 * delayed point. Leaving the vertical screen range, or pressing pause, also ends the run. On
 * death, PlayerDie stores any new best score in PlayerPrefs, and Jump reloads the level.
 */
using UnityEngine;

public class FlappyBot : MonoBehaviour
{
public float jumpForce = 50;
private bool wait = true;
private Vector3 screenBounds;
private Camera cam;
public GameObject endText;
public GUIText scoreText;
public GUIText bestText;
public MoveRotateScale move;
public GameObject tapText;
private bool dead;
public int score = 0;
public int best = 0;
public GUIText deadText;
public GameObject explosion;
public Transform center;
private Collider tempOther;
public GameObject thing;

void Start ()
{
int thisDiff = PlayerPrefs.GetInt("TheDifficulty");
	Physics.gravity = new Vector3(0, -75, 0);
	cam = Camera.main;
	endText.SetActive(false);
	// Spawn interval by difficulty: 1 gives 2 s, 2 gives 1.5 s, 3 gives 1.25 s, and any other
	// value gives 1.75 s.
	if(thisDiff == 1) InvokeRepeating("SpawnThings", 2f, 2f);
	else if(thisDiff == 2) InvokeRepeating("SpawnThings", 2f, 1.5f);
	else if(thisDiff == 3) InvokeRepeating("SpawnThings", 2f, 1.25f);
	else InvokeRepeating("SpawnThings", 2f, 1.75f);
	Application.targetFrameRate = 60;
}

void Update () 
{

	if(Input.GetKeyDown(KeyCode.M) && (Application.isEditor || Application.isWebPlayer))
	{
	AudioListener.volume = 1 - AudioListener.volume;
	}

	// Gravity stays off until wait clears, so the bot hangs in place on the start screen.
	GetComponent<Rigidbody>().useGravity = !wait;
	
	if(Input.anyKeyDown&&wait)
	{
	if(tapText != null) tapText.SetActive(false);
	GetComponentInChildren<RotateIt>().enabled = true;
	wait = false;
	move.enabled = true;
	// Returning here keeps the key press that starts the game from also counting as a flap.
	return;
	}
	
	if(!dead)
	{
		if(Input.anyKeyDown)
		{
		// Zeroing the velocity first makes every flap reach the same height, however fast the bot
		// was falling.
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		GetComponent<Rigidbody>().AddForce(Vector3.up * jumpForce);
		GetComponent<AudioSource>().Play();
		}
	
	// Screen corner in world space at depth 50; the bot dies above top minus 3 or below minus top
	// minus 5.
	screenBounds = cam.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 50));
		if(transform.position.y > screenBounds.y-3){PlayerDie();}
		if(transform.position.y < (-screenBounds.y+-5)){PlayerDie();}
		if(Input.GetKeyDown(KeyCode.Escape) || cInput.GetKeyDown("Pause")){PlayerDie();}
	}else{
		if(cInput.GetKeyDown("Jump") || Input.GetKeyDown(KeyCode.Joystick5Button3))
		{
		Application.LoadLevel(Application.loadedLevelName);
		}
	}

	best = PlayerPrefs.GetInt("FlappyBotScore");
	scoreText.text = "Score: "+score;
	bestText.text = "Best: "+best;

	if(Application.isEditor || InterAction.isBug)
	{

		if(Input.GetKeyDown(KeyCode.Delete))
		{
		PlayerPrefs.SetInt("FlappyBotScore", 0);
		}
	}
		
}

void PlayerDie ()
{

endText.SetActive(true);
dead = true;
// Cancels a point still pending from ScoreOnce, so a Point trigger passed just before death does
// not score.
CancelInvoke("ScoreOnce");
deadText.text = "Game Over\n";
GetComponent<Rigidbody>().velocity = Vector3.zero;
Instantiate(explosion, center.position, Quaternion.identity);

foreach(MeshRenderer rend in transform.GetComponentsInChildren<MeshRenderer>())
{
rend.enabled = false;
}

if(score>PlayerPrefs.GetInt("FlappyBotScore"))
{
deadText.text+= "<size=32>New High Score: "+score+"</size>";
PlayerPrefs.SetInt("FlappyBotScore", score);
}else{
deadText.text+= "<size=32>Your Score: "+score+"</size>";
}
move.enabled = false;
}

void OnTriggerEnter (Collider other)
{
if(dead) return;
// Kept so that ScoreOnce, run 0.1 s later, can play the sound of the trigger that scored.
tempOther = other; 
	if(other.name == "Kill")
	{
	PlayerDie();
	return;
	}
	if(other.name == "Point")
	{
	Invoke("ScoreOnce", 0.1f);
	return;
	}
}

void ScoreOnce()
{
score++;
if(tempOther.GetComponent<AudioSource>()!=null) tempOther.GetComponent<AudioSource>().Play();
}
void SpawnThings ()
{
// No obstacles appear before the start or after death, though InvokeRepeating keeps calling.
if(wait || dead) return;
GameObject g = Instantiate(thing);
Vector3 tPos = g.transform.position;
// Each obstacle removes itself after 5 s; at -25 on x it has moved 125 units by then.
Destroy(g, 5f);

tPos.y = Random.Range(20, -7);
g.transform.position = tPos;
g.GetComponent<Rigidbody>().velocity = new Vector3(-25f, 00, 00f);
}
}
