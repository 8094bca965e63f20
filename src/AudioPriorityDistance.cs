using UnityEngine;

/// <summary>
/// Keeps its AudioSource's priority while the player is within maxDist and drops it (184) when
/// farther away. Disabler leaves the priority of such sources to this.
/// </summary>
public class AudioPriorityDistance : MonoBehaviour {

	public float maxDist = 25f;

	AudioSource thisAudio;
	Transform player;
	int defPriority;

	void Start () {
		thisAudio = GetComponent<AudioSource>();
		defPriority = thisAudio.priority;
		player = Camera.main.transform;
		InvokeRepeating("FakeUpdate", Random.Range(0.5f, 1f), 0.5f);
	}

	void FakeUpdate () {
		if ((player.position - transform.position).sqrMagnitude <= maxDist * maxDist) {
			thisAudio.priority = defPriority;
		} else {
			thisAudio.priority = 184;
		}
	}
}
