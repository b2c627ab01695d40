/*
 * On a hit, adds a Rigidbody if the object has none yet, frozen on every axis except vertical
 * movement.
 */
using UnityEngine;

public class AddRigidbodyOnHit : MonoBehaviour {

	public void OnHit(HitMessage hit)
	{
		if(rigidbody == null)
		{
			Rigidbody rigid = gameObject.AddComponent<Rigidbody>();
		
			rigid.constraints = RigidbodyConstraints.FreezeAll & ~(RigidbodyConstraints.FreezePositionY);
		}
	}
}
