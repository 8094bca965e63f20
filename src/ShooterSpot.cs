/*
 * Serves as the eye of the ShooterAI on its parent. Each frame it sphere-casts forward; a hit on
 * _Player zeroes forget and may call Attack, and anything else adds elapsed time to forget.
 */
using UnityEngine;

public class ShooterSpot : MonoBehaviour
{
    public float rad = 5f;
    public float distance = 30f;
    RaycastHit hit;
    ShooterAI shooterAI;
    public int layerMask = 0;
    Transform thisTransform;
    Life playerLife;
	Transform pt;
	// Use this for initialization
	void Start ()
	{
		thisTransform = this.transform;
		shooterAI = transform.parent.GetComponent<ShooterAI>();
		playerLife = GameObject.Find("_Player").GetComponent<Life>();
		pt = Camera.main.transform;
	}
	
	// Update is called once per frame
	void Update()
	{
        // Skipped in the first 2 s after load, while the parent is out of range or disabled, or
        // while the camera is beyond distance + 1. The squared form means distance 30 gives a
        // limit of 961.
        if (Time.timeSinceLevelLoad < 2f || shooterAI.dist > shooterAI.maxDist || !shooterAI.enabled || ((thisTransform.position - pt.position).sqrMagnitude > ((distance + 1f) * (distance + 1f))))
        {
            return;
        }

        Vector3 forward = thisTransform.TransformDirection(Vector3.forward);
        if (Physics.SphereCast(thisTransform.position, rad, forward, out hit, distance, LayerMaskHelper.EverythingBut(layerMask, 1, 29)))
        {
			if (hit.transform.name == "_Player" && playerLife.dontHit == false)
            {
                shooterAI.forget = 0f;
                // On difficulty 0, sight only keeps forget at zero.
                if (shooterAI.viewCone.enabled && OptionsMenu.difficulty != 0)
                {
                    shooterAI.Attack();
                }
            }
			else
			{
				shooterAI.forget += 1f * Time.deltaTime;
			}
        }
		else
        {
            shooterAI.forget += 1f * Time.deltaTime;
        }
        
	}
}
