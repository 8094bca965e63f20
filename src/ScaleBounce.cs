/*
 * Eases the object's local scale toward wantedScale while direction is true and toward offScale
 * while it is false; when change is set, Change flips direction on a timer and can play a clip on
 * each flip.
 */
using UnityEngine;

public class ScaleBounce : MonoBehaviour {
	public Vector3 wantedScale;
	public Vector3 offScale;
	Transform thisTrans;
	public bool direction = true;
	public float speed = 2.0f;
	public float t = 1.0f;

	public bool change;
	public bool doAudio;

	public AudioClip[] snd;

	void Awake()
	{
		thisTrans = transform;

		// The first flip comes after a random 0 to 1 s delay, then every t seconds, so several
		// instances don't switch together.
		if(change){InvokeRepeating("Change", Random.value, t);}
	}

	void Update()
	{
		if(direction && thisTrans.localScale != wantedScale)
		{
			thisTrans.localScale = Vector3.Lerp(thisTrans.localScale, wantedScale, speed * Time.deltaTime);
		}
		if(!direction && thisTrans.localScale != offScale)
		{
			thisTrans.localScale = Vector3.Lerp(thisTrans.localScale, offScale, speed * Time.deltaTime);
		}
	}


	
	void Change()
	{
		if(!gameObject.activeSelf || !gameObject.activeInHierarchy){return;}

		if(doAudio && direction)
		{
			GetComponent<AudioSource>().clip = snd[0];
			GetComponent<AudioSource>().Play();
		}
		if(doAudio && !direction)
		{
			GetComponent<AudioSource>().clip = snd[1];
			GetComponent<AudioSource>().Play();
		}

		// When doAudio is set, snd needs two clips and an AudioSource on this object.
		direction =! direction;
	}
}
