/*
 * On apply, moves this object to the scene root by clearing its parent.
 */
using UnityEngine;

public class DetachFromParentEffect : Effect
{
	protected override void OnApply()
	{
		transform.parent = null;
	}
}
