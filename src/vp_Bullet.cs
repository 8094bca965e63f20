/*
 * The hit of one projectile. It sits disabled on the projectile's root, whose forward axis points along the
 * shot. When the LaserBeam child meets something it records that object's layer (thing) and name
 * (thingName) and enables the bullet; a close shot has no beam, so vp_FPSShooter marks it accurate and
 * enables it at once. On its first frame the bullet casts a ray along its forward axis: an accurate bullet
 * takes whatever the ray meets first, a beam's bullet only the object the beam struck (same layer and name).
 * That object takes Damage through its Life and gets the impact effect, and the projectile is removed. A
 * projectile whose beam never meets anything is removed after 5 seconds, as its beam is.
 */
using UnityEngine;

public class vp_Bullet : MonoBehaviour
{
	public float Range = 1000.0f;
	public float Damage = 1.0f;
	public GameObject ImpactPrefab;

	public int thing;
	public string thingName;
	public bool accurate;

	void Awake()
	{
		Destroy(gameObject, 5.0f);
	}

	void Start()
	{
		RaycastHit hit;
		if (Physics.Raycast(new Ray(transform.position, transform.forward), out hit, Range, LayerMaskHelper.EverythingBut(2, 11)))
		{
			if (accurate || (hit.transform.gameObject.layer == thing && hit.transform.name == thingName))
			{
				if (ImpactPrefab != null)
					Instantiate(ImpactPrefab, hit.point, Quaternion.LookRotation(hit.normal));
				Life life = hit.transform.GetComponent<Life>();
				if (life)
					life.TakeHit(Damage);
			}
		}
		Destroy(gameObject);
	}
}
