/*
 * Short-lived effect object that behaves according to its inspector flags. When `destruct` is off,
 * it is destroyed after `delay` seconds. When `destruct` is on, it pushes itself upward and
 * applies explosion force to layer-15 rigidbodies within `radius`. It then waits `delay` seconds,
 * schedules its own removal 3 seconds later, and switches on multi-material fading. With `isFlash`
 * or `isFire`, Update rewrites the hint text in its child GUIText components each frame. Update
 * also lerps material colours toward `colorEnd` while `fade` is set. Start runs up to its first
 * yield before the first Update, so `guitext`, `fps`, `thisRenderer` and `theShader` are filled
 * before Update reads them.
 */
using System;
using System.Collections;
using UnityEngine;
public class DestructMe : MonoBehaviour
{
	public bool fade;
	public Color colorEnd;
	public bool resize;
	public bool multiple;
	public bool destruct;
	private Renderer thisRenderer;
	private Shader theShader;
	public bool isFlash;
	private vp_FPSPlayer fps;
	private GUIText[] guitext;
	public bool isFire;
	public float delay = 2f;
	public float fadeSpeed = 0.25f;
	public float radius = 5f;
	public float power = 10f;
	public float force = 250f;
	private IEnumerator Start()
	{
		// Without `destruct` the object only lives `delay` seconds; the destruct branch below
		// schedules its own, later removal instead.
		if (!this.destruct)
		{
			UnityEngine.Object.Destroy(base.gameObject, this.delay);
		}
		this.thisRenderer = base.GetComponent<Renderer>();
		this.theShader = Shader.Find("Transparent/Diffuse");
		// `resize` only randomises the starting rotation here.
		if (this.resize)
		{
			base.transform.rotation = UnityEngine.Random.rotation;
		}
		if (this.destruct)
		{
			if (base.GetComponent<Rigidbody>())
			{
				base.GetComponent<Rigidbody>().AddForce(Vector3.up * this.force);
			}
			Vector3 explosionPos = base.transform.position;
			// Only colliders on layer 15 are pushed, and only those with a Rigidbody; the 3 below
			// is the upwards modifier that lifts the explosion point.
			Collider[] colliders = Physics.OverlapSphere(explosionPos, this.radius, LayerMaskHelper.OnlyIncluding(new int[]
			{
				15
			}));
			for (int i = 0; i < colliders.Length; i++)
			{
				Collider hit = colliders[i];
				if (hit.GetComponent<Rigidbody>() && this.radius != 0f)
				{
					hit.GetComponent<Rigidbody>().AddExplosionForce(this.power, explosionPos, this.radius, 3f);
				}
			}
			// After this wait the object has 3 more seconds, during which Update lerps every
			// material toward colorEnd with the transparent shader.
			yield return new WaitForSeconds(this.delay);
			UnityEngine.Object.Destroy(base.gameObject, 3f);
			this.fade = true;
			this.multiple = true;
		}
		if (this.isFlash || this.isFire)
		{
			this.guitext = base.GetComponentsInChildren<GUIText>();
			if (OptionsMenu.toolTips == 0)
			{
				UnityEngine.Object.Destroy(base.gameObject);
			}
		}
		if (this.isFire)
		{
			this.fps = Camera.main.transform.parent.GetComponentInChildren<vp_FPSPlayer>();
		}
		yield break;
	}
	private void Update()
	{
		if (this.isFlash)
		{
			// While the flashlight key is held or time runs slower than normal, both texts get
			// line spacing 10000 and, below, layer 31 instead of layer 1.
			if (cInput.GetKey("Flashlight") || Time.timeScale < 1f)
			{
				this.guitext[0].lineSpacing = 10000f;
				this.guitext[1].lineSpacing = 10000f;
			}
			this.guitext[0].text = "Press " + cInput.GetText("Flashlight") + " to use the flashlight.";
			this.guitext[0].text = this.guitext[0].text.Replace("Alpha", string.Empty).Replace("Mouse", "Mouse ").Replace("Keypad", string.Empty);
			if (Time.timeScale == 1f && !cInput.GetKey("Flashlight"))
			{
				this.guitext[0].lineSpacing = 1f;
				this.guitext[1].lineSpacing = 1.35f;
				this.guitext[0].gameObject.layer = (this.guitext[1].gameObject.layer = 1);
			}
			else
			{
				this.guitext[0].gameObject.layer = (this.guitext[1].gameObject.layer = 31);
			}
		}
		if (this.isFire)
		{
			// Pressing Shoot, pushing the right trigger past 0.1, or a weapon switch in progress
			// ends the charge hint by destroying this object.
			if (cInput.GetKey("Shoot") || Input.GetAxisRaw("RightT") > 0.1f || this.fps.isSwitching)
			{
				this.guitext[0].lineSpacing = 1000000f;
				UnityEngine.Object.Destroy(base.gameObject);
			}
			if (Time.timeScale == 1f)
			{
				if (!ControllerCheck.isController)
				{
					this.guitext[0].text = "Hold the " + cInput.GetText("Shoot") + " button to charge weapon.";
					this.guitext[0].text = this.guitext[0].text.Replace("Alpha", string.Empty).Replace("Keypad", string.Empty);
					this.guitext[0].text = this.guitext[0].text.Replace("Mouse0", "Left Mouse");
					this.guitext[0].text = this.guitext[0].text.Replace("Mouse1", "Right Mouse");
					this.guitext[0].text = this.guitext[0].text.Replace("Mouse2", "Third Mouse");
					this.guitext[0].text = this.guitext[0].text.Replace("Mouse3", "Fourth Mouse");
				}
				else
				{
					this.guitext[0].text = "Hold down the Shoot button to charge weapon.";
				}
			}
			else
			{
				this.guitext[0].text = string.Empty;
			}
		}
		if (!this.thisRenderer)
		{
			return;
		}
		if (this.fade)
		{
			if (this.multiple)
			{
				Material[] materials = this.thisRenderer.materials;
				for (int i = 0; i < materials.Length; i++)
				{
					Material mat = materials[i];
					mat.shader = this.theShader;
					// Lerp by deltaTime*fadeSpeed closes a fixed fraction of the gap each frame,
					// so the colour only approaches colorEnd; fadeSpeed 0.25 at 60 fps closes
					// about 0.4% per frame.
					mat.color = Color.Lerp(mat.color, this.colorEnd, Time.deltaTime * this.fadeSpeed);
				}
			}
			else
			{
				this.thisRenderer.material.color = Color.Lerp(this.thisRenderer.material.color, this.colorEnd, Time.deltaTime * this.fadeSpeed);
			}
		}
	}
}
