/*
 * Applies the effect when its item activates, and removes and destroys it on deactivation.
 */
using UnityEngine;

public abstract class ItemActivationEffect : DurationEffect
{


	public virtual void OnActivateItem()
	{
		Apply();
	}

	public virtual void OnDeactivateItem()
	{
		Remove ();
	}
}
