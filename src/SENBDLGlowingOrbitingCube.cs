/*
 * Makes a cube pulse, with its emission and light colour taken from the colour-inverted glow of
 * SENBDLGlobal.mainCube. Each cube gets a random pulse speed and phase in Start, so cubes do not
 * pulse in step.
 */
using UnityEngine;

public class SENBDLGlowingOrbitingCube : MonoBehaviour {
	float pulseSpeed;
	float phase;
		
	Vector3 Vec3 (float x) {
		return new Vector3(x, x, x);	
	}

	// Use this for initialization
	void Start () {
		transform.localScale = Vec3(1.5f);
		pulseSpeed = Random.Range(4f, 8f);
		phase = Random.Range(0f, Mathf.PI * 2f);
	}
	
	// Update is called once per frame
	void Update () {
		Color glow = SENBDLGlobal.mainCube.glowColor;
		glow.r = 1.0f - glow.r;
		glow.g = 1.0f - glow.g;
		glow.b = 1.0f - glow.b;
		// Lightens the inverted colour 10% toward white.
		glow = Color.Lerp(glow, Color.white, 0.1f);
		// The base lies between 0.02 and 1, so its square dims the glow to between 0.0004 and 1.
		glow *= Mathf.Pow(Mathf.Sin(Time.time * pulseSpeed + phase) * 0.49f + 0.51f, 2);
		GetComponent<Renderer>().material.SetColor("_EmissionColor", glow);
		GetComponent<Light>().color = glow;
	}
}
