/*
 * Four times a second, hides the `thing` renderer while the main camera is within `distance`
 * units, and shows it otherwise.
 */
using UnityEngine;
public class DisableWhenNear : MonoBehaviour
{
	public float distance = 25f;
	private float dist;
	private Transform player;
	public Renderer thing;
	private void Start()
	{
		this.player = Camera.main.transform;
		base.InvokeRepeating("FakeUpdate", 0.1f, 0.25f);
	}
	private void FakeUpdate()
	{
		this.dist = (this.player.position - base.transform.position).sqrMagnitude;
		// Squared values: with distance 25 the renderer hides inside 625.
		if (this.dist < this.distance * this.distance)
		{
			this.thing.enabled = false;
			return;
		}
		this.thing.enabled = true;
	}
}
