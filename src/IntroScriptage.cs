/*
 * Runs the intro. Awake stores the scene ambient light and sets the intro colour, then hides the
 * star and reflection particles. Update flickers the cloud transparency on every frame. The first
 * time the camera's roll passes starRevealZ, it shows the star and particles and switches off the
 * sunupOFF objects.
 */
using UnityEngine;

public class IntroScriptage : MonoBehaviour
{
	public Color mAmbient;

	[System.NonSerialized]
	public Color mOriginalAmbient;
	
	public GameObject star;
	
	public float starRevealZ;

	public Transform starRevealCamT;

	private float introTime;

	public AnimationCurve cameraSpeedCurve;
	
	public Intro introCamScript;

	public GameObject[] sunreflectparticles;

	public GameObject[] sunupOFF;

	public MeshRenderer cloudMR;
	protected Color cloudColour;

	public AnimationCurve cloudFlicker;

	protected void Awake()
	{
		mOriginalAmbient = RenderSettings.ambientLight;
		RenderSettings.ambientLight = mAmbient;

		// The tint is read from and written to the shared material, so every renderer that uses it
		// flickers together.
		cloudColour = cloudMR.sharedMaterial.GetColor("_TintColor");

		star.SetActive(false);
		for (int i = 0; i < sunreflectparticles.Length ; i++) {
			sunreflectparticles[i].SetActive(false);
		
		}

	}
	
	protected void Update()
	{
		introTime += Time.deltaTime;

		// The sine term runs from 0 to 0.4. With the curve at 0, the alpha therefore swings
		// between 0.2 and 0.28.
		cloudColour.a = 0.2f + (cloudFlicker.Evaluate(introTime) * 0.01f + (Mathf.Sin(Time.time * 2) + 1) * 0.2f) * 0.2f;
		cloudMR.sharedMaterial.SetColor("_TintColor", cloudColour);

		if (star.activeSelf == false) {
			// localEulerAngles.z lies between 0 and 360, so starRevealZ must be set in that range.
			if (starRevealCamT.localEulerAngles.z > starRevealZ){
				star.SetActive(true);

				for (int i = 0; i < sunreflectparticles.Length ; i++) {
					sunreflectparticles[i].SetActive(true);
				}

				for (int i = 0; i < sunupOFF.Length ; i++) {
					sunupOFF[i].SetActive(false);
				}

			}

			}
		
	}
}
