/*
 * Transfers child UnitEffects to whatever enters the trigger, using up a charge on each transfer
 * and destroying itself when no charges remain.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class UnitEffectOnCollision : MonoBehaviour
{
	public int charges = 1;
	public float chargeUseChance = 1.0f;

	void OnTriggerEnter(Collider other)
	{
		UnitEffect[] effects = GetComponentsInChildren<UnitEffect>();
		bool didTransfer = false;
		foreach(var effect in effects)
		{
			if(effect.Transfer(other.transform))
				didTransfer = true;
		}
		// A charge is spent only if some effect transferred. With chargeUseChance 1 that happens
		// every time, so one charge means one use.
		if(didTransfer && Random.value<=chargeUseChance)
		{
			--charges;
			if (charges <= 0)
			{
				Destroy(gameObject);
			}
		}
	}
}
