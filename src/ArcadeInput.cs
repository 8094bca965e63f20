/*
 * Runs a two-letter initials entry while the static isTyping flag is set, and publishes the result
 * through the static nameText. Left and right input picks which of the two letter slots is edited
 * and moves the blinker to the matching poz entry. Holding forward or back steps choice through
 * alphaBet on a 0.25 s repeat. A confirm input clears isTyping, and the display then hides.
 */
using UnityEngine;

public class ArcadeInput : MonoBehaviour
{
public static bool isTyping; 
public static string nameText = null;
public string[] alphaBet;
public string[] letter;
private int cur = 0;
private int choice;
private TextMesh displayText;
private Transform blinker;

public Vector3[] poz; 
private float m_timer;
private float timerDuration = 0.25f;


void Start ()
{
displayText = GameObject.Find("DisplayInput").GetComponent<TextMesh>();
blinker = GameObject.Find("BlinkUnder").transform;
}

void Update() 
{

if(isTyping)
{

	if(cInput.GetKey("Shoot") || Input.GetKeyDown(KeyCode.Return)
		|| Input.GetAxis("RightT")>0.01f 
		|| Input.GetKey(KeyCode.Joystick5Button2))
	{
		isTyping = false;
	}

	if(cInput.GetKeyDown("Move Right") || Input.GetAxis("HMove")<-0.1f)
	{
	cur = 1;
	blinker.transform.localPosition = poz[1];
	}
	if(cInput.GetKeyDown("Move Left") || Input.GetAxis("HMove")>0.1f)
	{
	cur = 0;
	blinker.transform.localPosition = poz[0];
	}

	//cycle forward
	if(cInput.GetKey("Move Forward") || Input.GetAxis("VMove")>0.1f)
	{

		 // While the key is held, one step happens each time m_timer runs out, so holding advances
		 // one letter every 0.25 s.
		 if(m_timer <= 0f)
		{
			// Wraps forward, so choice stays in 0..25; for example 25 becomes 26 and then 0.
			if(choice < 26)
			{
			choice += 1;
			}
			if(choice >= 26)
			{
			choice = 0;
			}
       	 	m_timer = timerDuration;
    	}
    	m_timer -= Time.deltaTime;
    	
	letter[cur] = alphaBet[choice];
	}

	//cycle back
	if(cInput.GetKey("Move Back") || Input.GetAxis("VMove")<-0.1f)
	{

		 if(m_timer <= 0f)
		{
			// Wraps backward, so 0 becomes -1 and then 25.
			if(choice > -1)
			{
			 choice -= 1;
			}
			if(choice <= -1)
			{
			 choice = 25;
			}
       	 	m_timer = timerDuration;
    	}
    	m_timer -= Time.deltaTime;
    		
	letter[cur] = alphaBet[choice];
	}

	// A fresh press zeroes the timer, so the first step comes at once and only held keys wait out
	// the repeat delay.
	if(cInput.GetKeyDown("Move Back") || cInput.GetKeyDown("Move Forward")) m_timer = 0;


displayText.gameObject.SetActive(true);
displayText.text = "Enter first and last initial: "+letter[0]+letter[1]+"\npress Fire to confirm";
// Rewritten every frame while typing, so nameText always holds the latest two letters.
nameText = letter[0]+letter[1];
}else{displayText.gameObject.SetActive(false);
}
	

}
}
