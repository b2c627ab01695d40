/*
 * Removes this object once its position falls below the ocean surface height at its current
 * location, checked every physics step.
 */
using UnityEngine;

public class DestroyInWater : MonoBehaviour
{
	public bool destroyInWater = true;
	
	void FixedUpdate()
	{
		if(destroyInWater)
		{
			if(transform.position.y < OceanMaster.HeightAtGlobalLoc(transform.position))
			{
				Destroy(gameObject);
			}
		}
	}
}
