/*
 * Freezes debris once it first touches the object named _ForestFloor. The Crown turns kinematic,
 * becomes a trigger and stands upright; any other piece turns kinematic and loses its collider.
 */
using UnityEngine;

public class StopDebris : MonoBehaviour
{
private bool busy;
void OnCollisionEnter (Collision other)
{
	if(!busy)
	{
		if(other.transform.name == "_ForestFloor")
		{
			ChangeMode();
		}
	}
}

void ChangeMode ()
{
// The busy flag and the disabling below keep ChangeMode to one run per object.
busy = true;
	if(transform.name == "Crown")
	{
	GetComponent<Rigidbody>().isKinematic = true;
	transform.GetComponent<Collider>().isTrigger = true;
	transform.rotation = Quaternion.identity;
	}
	else
	{
	GetComponent<Rigidbody>().isKinematic = true;
	transform.GetComponent<Collider>().enabled = false;
	}	
this.enabled = false;
}
}
