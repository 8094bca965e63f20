/*
 * Flushes a urinal after the player walks away. Getting within two units arms it. Moving beyond
 * three units starts a 7.5-second flush, and during the flush the sound plays, the eye turns red
 * and particles emit. It then goes back to green.
 */
using UnityEngine;
using System.Collections;

public class UrinalEye : MonoBehaviour {
	public Renderer toilet;
	
	public AudioSource toiletAudio;
	
	public int tIndex = 4;
	
	bool on;
	
	public ParticleEmitter toiletEmit;
	
	Transform thisTransform;
	Transform other;
	float dist;
	bool busy;
	// Use this for initialization
	void Start () 
	{
		thisTransform = transform;
		other = GameObject.Find ("_Player").transform;
		toilet.materials[tIndex].color = Color.green;
	}
	// Update is called once per frame
	void Update () 
	{
		// Distances are squared, so 4.0 means two units and 9.0 means three units. The gap between
		// them keeps the urinal from flushing on small movements at the edge.
		dist = (other.position-thisTransform.position).sqrMagnitude;
		if (dist<=4.0f)
		on = true;
		if (dist>=9.0f && on && !busy)
		StartCoroutine("DoFlush");
		if (on && !toiletAudio.isPlaying && busy)
		{
			toiletAudio.Play();
			toilet.materials[tIndex].color = Color.red;
			toiletEmit.emit = true;
		}
		else if (toiletAudio.isPlaying && !busy)
		{
			toiletAudio.Stop();
			toilet.materials[tIndex].color = Color.green;
			toiletEmit.emit = false;
		}
		// A hidden toilet renderer disarms it on every frame.
		if (!toilet.enabled)
			{
				on = false;
				return;
			}
	}
	
	IEnumerator DoFlush()
	{
		busy = true;
		yield return new WaitForSeconds(7.5f);
		on = false;
		busy = false;
	}
}
