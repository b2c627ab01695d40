/*
 * On apply, applies each effect that passes CanApply on every direct child transform.
 */
using UnityEngine;

public class ApplyChildEffectsEffect : Effect
{
	protected override void OnApply()
	{
		foreach (Transform t in transform)
		{
			ApplyEffectsOnTransform(t);
		}
	}
}
