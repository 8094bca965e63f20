/*
 * Spawns enemies at this object's position, but only while the player is farther away than a
 * distance set by difficulty, and it keeps at most one spawned enemy alive at a time. A countdown
 * runs only while no tracked enemy exists. When the countdown expires, a 25% roll combined with
 * the distance test either spawns one of two prefabs (60/40 split) or restarts a full wait.
 * Difficulty 0 turns automatic spawning off. With isBug set, Shift+H spawns an enemy on demand.
 */
using UnityEngine;

public class PodSpawner : MonoBehaviour {	
	
	/// <summary>
	/// Starts at zero so the first spawn check happens on the first frame.
	/// </summary>
	private float m_timer = 0.0f;
	public GameObject enemyPrefab;
	public GameObject enemyPrefab2;
	private GameObject spawnedEnemy;

	private Transform player;
	
	/// <summary>
	/// Shrinks by difficulty*2 after each spawn, clamped to 60–90; at difficulty 3 it goes 90, 84,
	/// 78, 72, 66, 60.
	/// </summary>
	private float timerDuration = 90f;

	/// <summary>
	/// Compared against squared distance, so it is squared at the point of use.
	/// </summary>
	private float maxDist = 50f;

	// Use this for initialization
	void Start () {
		if(GetComponent<Renderer>()) {
			GetComponent<Renderer>().enabled = false;
		}

		player = Camera.main.transform.parent.transform;

		if(OptionsMenu.difficulty == 1) {
			maxDist = 100f;
		}
		else if(OptionsMenu.difficulty == 2) {
			maxDist = 75f;
		}
		else if(OptionsMenu.difficulty >= 3) {
			maxDist = 50f;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// This enemy isn't stored in spawnedEnemy, so it neither pauses the timer nor blocks
		// automatic spawns.
		if(InterAction.isBug && Input.GetKey(KeyCode.LeftShift) && Input.GetKeyDown(KeyCode.H)) {
			Instantiate(enemyPrefab, transform.position, Quaternion.identity);
		}
	
		if(OptionsMenu.difficulty == 0) {
			return;
		}

		if (m_timer <= 0.0f) {
			// At difficulty 2 the test is sqrMagnitude > 5625, i.e. the player is more than 75
			// units away.
			if(SqrDistanceToPlayer() > maxDist * maxDist && Random.value < 0.25f) {
				// Unity treats a destroyed object as null, so a new spawn is allowed once the
				// tracked enemy is destroyed.
				if(spawnedEnemy == null) {
					if(Random.value < 0.6f) {
						spawnedEnemy = (GameObject)Instantiate(enemyPrefab, transform.position, Quaternion.identity);
					}
					else {
						spawnedEnemy = (GameObject)Instantiate(enemyPrefab2, transform.position, Quaternion.identity);
					}
					
					spawnedEnemy.SendMessage("MakePodEnemy", SendMessageOptions.DontRequireReceiver);
					m_timer = timerDuration;
					
					timerDuration -= OptionsMenu.difficulty * 2;
					timerDuration = Mathf.Clamp(timerDuration, 60, 90);
					
					if(OptionsMenu.difficulty == 1) {
						maxDist = 100f;
					}
					else if(OptionsMenu.difficulty == 2) {
						maxDist = 75f;
					}
					else if(OptionsMenu.difficulty >= 3) {
						maxDist = 50f;
					}
				}
			}
			else {
				// A failed roll or a player who is too close waits a whole timerDuration before
				// the next try.
				m_timer = timerDuration;
			}
		}
		
		// The countdown is frozen while the tracked enemy exists.
		if(spawnedEnemy == null) {
			m_timer -= Time.deltaTime;
		}
	}
	
	float SqrDistanceToPlayer() {
		return (transform.position - player.position).sqrMagnitude;
	}
}
