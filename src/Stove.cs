/*
 * Simulates a stove burner boiling a pot of water. Check reads the colour of the eight knob
 * renderers to switch the indicator lights and to start or stop heating. The Cook and CookDown
 * coroutines bring the three particle emitters up and down in timed stages. While boiling, Update
 * lowers the water a little every 0.1 s until it boils dry, and then DisablePotWater fades out the
 * sound and hides the pot.
 */
using UnityEngine;
using System.Collections;

public class Stove : MonoBehaviour {

	public Renderer leftLight;
	public Renderer rightLight;

	/// <summary>
	/// The lit colour of the indicator, captured in Awake before both lights are blacked out.
	/// </summary>
	Color originalColor;

	public Renderer[] eyes;
	public ParticleEmitter[] boilPart;
	public Transform potWater;
	Vector3 waterPos;

	float m_timer;
	/// <summary>
	/// Update lowers the water once per interval of this many seconds.
	/// </summary>
	float timerDuration = 0.1f;

	bool boilWater;
	bool deadYet;

	void Awake () {
		originalColor = leftLight.material.color;
		leftLight.material.color = Color.black;
		rightLight.material.color = Color.black;
		boilPart[0].emit = false;
		boilPart[1].emit = false;
		boilPart[2].emit = false;
		boilPart[1].maxEmission = 5;
		boilPart[1].minEmission = 5;
		waterPos = potWater.localPosition;
		// The water always starts at local y 0.04. At 0.0001 per 0.1 s step, reaching -0.0065
		// takes 465 steps, which is about 46.5 s of boiling.
		waterPos.y = 0.04f;
		potWater.localPosition = waterPos;

	}

	/// <summary>
	/// The staged warm-up after the burner is turned on: emitter 0 at 15 s, emitter 2 at 25 s,
	/// emitter 1 at rate 15 plus sound and water loss at 30 s, and emitter 1 at rate 45 at 35 s.
	/// </summary>
	IEnumerator Cook () {
		yield return new WaitForSeconds(15);
		boilPart[0].emit = true;
		yield return new WaitForSeconds(10);
		boilPart[2].emit = true;
		yield return new WaitForSeconds(5);
		boilPart[1].maxEmission = 15;
		boilPart[1].minEmission = 15;
		boilPart[1].emit = true;
		boilWater = true;
		potWater.GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds(5);
		boilPart[1].maxEmission = 45;
		boilPart[1].minEmission = 45;
	}

	/// <summary>
	/// Reverses Cook over 20 s. The water stops dropping 5 s after the burner goes off.
	/// </summary>
	IEnumerator CookDown () {
		boilPart[1].maxEmission = 5;
		boilPart[1].minEmission = 5;
		yield return new WaitForSeconds(5);
		boilPart[1].emit = false;
		potWater.GetComponent<AudioSource>().Stop();
		boilWater = false;
		yield return new WaitForSeconds(5);
		boilPart[2].emit = false;
		yield return new WaitForSeconds(10);
		boilPart[0].emit = false;
	}

	void Update () {
		if((m_timer <= 0.0f))
		{
			if(boilWater){
				waterPos.y -= 0.0001f;
				potWater.localPosition = waterPos;
			}
			m_timer = timerDuration;
		}
		m_timer -= Time.deltaTime;

		// deadYet makes the boil-dry sequence start only once.
		if(potWater.GetComponent<Renderer>().enabled && waterPos.y <= -0.0065f && !deadYet){
			deadYet = true;
			boilPart[2].emit = false;
			boilPart[1].emit = false;
			boilPart[0].emit = false;
			StartCoroutine("DisablePotWater");
		}
	}

	/// <summary>
	/// Both cooking coroutines are stopped by name, so they must be started by name as in Check. At
	/// 0.5 per second, a volume of 1 fades out in about 2 s.
	/// </summary>
	IEnumerator DisablePotWater () {
		deadYet = true;
		boilWater = false;
		StopCoroutine("CookDown");
		StopCoroutine("Cook");
		while(potWater.GetComponent<AudioSource>().volume > 0){
			potWater.GetComponent<AudioSource>().volume -= 0.5f * Time.deltaTime;
			yield return null;
		}
		potWater.GetComponent<AudioSource>().Stop();
		potWater.gameObject.SetActive(false);
		for(int i = 0; i < boilPart.Length; i++){
			boilPart[i].gameObject.SetActive(false);
		}
		// Disabling the renderer first also keeps Update from running this again, and then
		// SaveHelper's coroutine named by typeID is started.
		if(GetComponent<SaveHelper>() && potWater.GetComponent<Renderer>().enabled){
			potWater.GetComponent<Renderer>().enabled = false;
			SaveHelper sh = GetComponent<SaveHelper>();
			sh.StartCoroutine(sh.typeID);
		}
	}


	/// <summary>
	/// eyes 0 to 3 belong to the left light and eyes 4 to 7 to the right one. Any red eye lights
	/// its side, and all four black turn it off. Only eyes[2] controls the pot.
	/// </summary>
	public void Check () {
		for(int i = 0; i  < 4; i++){
			if(eyes[i].material.color == Color.red){
				leftLight.material.color = originalColor;
			}
		}
		for(int i = 4; i  < 8; i++){
			if(eyes[i].material.color == Color.red){
				rightLight.material.color = originalColor;
			}
		}
		if(eyes[0].material.color == Color.black && eyes[1].material.color == Color.black && eyes[2].material.color == Color.black && eyes[3].material.color == Color.black){
			leftLight.material.color = Color.black;
		}
		if(eyes[4].material.color == Color.black && eyes[5].material.color == Color.black && eyes[6].material.color == Color.black && eyes[7].material.color == Color.black){
			rightLight.material.color = Color.black;
		}

		if(eyes[2].material.color == Color.red){
				StopCoroutine("CookDown");
				StartCoroutine("Cook");
		} else if (eyes[2].material.color == Color.black){
			StopCoroutine("Cook");
			StartCoroutine("CookDown");
		}
	}
}
