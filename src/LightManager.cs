using UnityEngine;
using System.Collections;

/// <summary>
/// Switches the ship's lights (on _Game). TurnOn lights them all, TurnSome leaves only the
/// someLights lit (the dark ship with the flashlight on), TurnOff puts them all out. StartFlicker
/// makes the power fail: the lights flicker and go out until the fuse handlers turn them on again.
/// Once the fuse is fixed, canPowerOutage lets a hit on the player cut the power for a while.
/// </summary>
public class LightManager : MonoBehaviour {

	public bool isOn = true;
	public bool isSome;
	public bool canPowerOutage;

	// shown once when the flashlight is picked up in the dark (InterAction.FlashlightProp)
	public GameObject lightReminder;

	public Light[] lights;
	public Light[] someLights;

	public Material ventMat;
	public Color ventColorBright = Color.white;
	public Color ventColorDark = Color.black;

	public AudioSource powerSound;

	public float outageChance = 0.2f;
	public float outageTime = 6f;

	public void TurnOn () {
		for (int i = 0; i < someLights.Length; i++) {
			someLights[i].enabled = false;
		}
		SetLights(true);
		ventMat.color = ventColorBright;
		isOn = true;
		isSome = false;
	}

	public void TurnOff (bool playSound) {
		SetLights(false);
		for (int i = 0; i < someLights.Length; i++) {
			someLights[i].enabled = false;
		}
		ventMat.color = ventColorDark;
		isOn = false;
		isSome = false;
		if (playSound) {
			powerSound.Play();
		}
	}

	public void TurnSome () {
		SetLights(false);
		for (int i = 0; i < someLights.Length; i++) {
			someLights[i].enabled = true;
		}
		isOn = false;
		isSome = true;
	}

	public void StartFlicker () {
		StartCoroutine("Flicker");
	}

	IEnumerator Flicker () {
		for (int i = 0; i < 6; i++) {
			SetLights(false);
			yield return new WaitForSeconds(Random.Range(0.05f, 0.4f));
			SetLights(true);
			yield return new WaitForSeconds(Random.Range(0.05f, 0.6f));
		}
		TurnOff(true);
	}

	public void TryPowerOutage () {
		if (canPowerOutage && isOn && Random.value < outageChance) {
			StartCoroutine("PowerOutage");
		}
	}

	IEnumerator PowerOutage () {
		canPowerOutage = false;
		yield return StartCoroutine("Flicker");
		yield return new WaitForSeconds(outageTime);
		TurnOn();
		canPowerOutage = true;
	}

	void SetLights (bool on) {
		for (int i = 0; i < lights.Length; i++) {
			lights[i].enabled = on;
		}
	}
}
