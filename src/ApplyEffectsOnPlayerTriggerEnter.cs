/*
 * When a Player-tagged collider enters the trigger, applies every effect on this object that
 * passes CanApply for this object's transform.
 */
using UnityEngine;

public class ApplyEffectsOnPlayerTriggerEnter : MonoBehaviour {



	private void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player")
		{
			Effect[] effects = GetComponents<Effect>();
			foreach (Effect effect in effects)
			{
				if (effect.CanApply(transform))
				{
					effect.Apply();
				}
			}
		}
	}
}
