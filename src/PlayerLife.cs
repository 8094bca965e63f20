/*
 * Extends Life with per-frame player feedback and debug keys. While InterAction.isBug is set: key
 * 9 toggles the black state, Y restarts the "StartFart" coroutine, P deals a hit of 180, and G
 * toggles invincibility. The G key also renames the object between "_Player" and "Debug". Outside
 * that mode, it fades the blood overlay and changes grain, saturation and heartbeat audio as lives
 * drop.
 */
using UnityEngine;

public class PlayerLife : Life 
{
	
	void Update()
	{

		if(InterAction.isBug)
		{
		
			if (invin)
			{
				lives = maxLives;
			}

			if (Input.GetKeyDown(KeyCode.Alpha9))
			{
				// Marks the save as goneCrazy and clears beenBlack before the toggle.
				if(transform.tag == "Player")
				{
	
					SaveGame.saveG.goneCrazy = 1;
					beenBlack = false;
					
					if (isBlack == false)
					{
					
						TurnBlack ();
						
					} else {
					
						RemoveBlack ();

					}
				}
			}

			if (Input.GetKeyDown(KeyCode.Y))
			{
				if (transform.tag == "Player")
				{
					StopCoroutine ("StartFart");
					StartCoroutine ("StartFart");
				}
			}

			if (Input.GetKeyDown(KeyCode.P))
			{
				// Requires the name "_Player", so the P hit is ignored while G has renamed the
				// object to "Debug".
				if(transform.name == "_Player")
				{
					if(Time.timeScale == 1)
					{
						Hit (180, true);
					}
				}

			}
		
			if(Time.timeScale == 1)
			{

				if (Input.GetKeyDown(KeyCode.G))
				{
					// The name doubles as the invincibility state: each press swaps it between
					// "_Player" and "Debug" and refills lives.
					if(transform.name == "_Player")
					{
						invin = !invin;
						lives = maxLives;
						transform.name = "Debug";
					} else if(transform.name == "Debug")
					{
						invin = !invin;
						lives = maxLives;
						transform.name = "_Player";
					}
				}
			}	

		}

		// Lerps the overlay toward a target whose alpha grows by 0.025 per lost life. For example,
		// with maxLives 20 and lives 12, the target alpha is 8 * 0.025 = 0.2.
		blood.color = Color.Lerp(blood.color, bloodColor, Time.deltaTime * 3);

		bloodColor.a = (maxLives - lives) * 0.025f;

		l = maxLives - lives;
		
		l = Mathf.Clamp(l, 0.0f, 2.0f);

		// After the first second of a level at difficulty 0, peaceful mode is flagged once for the
		// rest of the session.
		if(Time.timeSinceLevelLoad > 1 && OptionsMenu.difficulty == 0 && !Options.peacefulMode && Time.timeScale == 1)
		{
			Options.peacefulMode = true;
			Debug.Log("some achievements not available on peaceful mode, start a new game on easy or higher");
		}

		// The skull shows only while the player is alive and lives are at most mod + 1.
		if(lives <= mod + 1 && lives > 0)
		{
			skull.enabled = true;
		} else {
			skull.enabled = false;
		}

		if (lives <= 5)
		{

			playerNoise.grainSize = Mathf.Lerp (playerNoise.grainSize, 0.35f, Time.deltaTime * 1);

			// A saturation of exactly 0 is left unchanged, so these lerps never move it away from
			// 0.
			if (playerColor.saturation != 0)
			{
				playerColor.saturation = Mathf.Lerp (playerColor.saturation, 0.35f, Time.deltaTime * 1);
				playerColor2.saturation = Mathf.Lerp (playerColor2.saturation, 0.35f, Time.deltaTime * 1);

			}

			blood.GetComponent<AudioSource>().enabled = true;
			blood.GetComponent<AudioSource>().volume = 1;
		} else {
			
			if (playerColor.saturation != 0)
			{
				playerNoise.grainSize = Mathf.Lerp (playerNoise.grainSize, 0.2f, Time.deltaTime * 1);
				playerColor.saturation = Mathf.Lerp (playerColor.saturation, 1.25f, Time.deltaTime * 1);
				playerColor2.saturation = Mathf.Lerp (playerColor2.saturation, 1.25f, Time.deltaTime * 1);

			}

			// The overlay turns off and the heartbeat fades at 1 unit per second only when
			// maxLives - lives is 0.4 or less. Below that point, the audio is disabled.
			if(bloodColor.a <= 0.01)
			{
				filter.enabled = false;
				blood.GetComponent<AudioSource>().volume -= 1 * Time.deltaTime;

				if(blood.GetComponent<AudioSource>().volume <= 0)
				{
					blood.GetComponent<AudioSource>().enabled = false;
				}

			}

		}

	}	
	
}
