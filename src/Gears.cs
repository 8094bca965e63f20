using UnityEngine;

/// <summary>
/// Turns an engine gear round its own axes at speed degrees a second. The gears start disabled
/// and InterAction's EngineFinished enables them once the engine is repaired.
/// </summary>
public class Gears : MonoBehaviour {

	public Vector3 speed = new Vector3(0f, 0f, 90f);

	void Update () {
		transform.Rotate(speed * Time.deltaTime);
	}
}
