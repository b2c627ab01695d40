/*
 * Scales an effect by scalar when it implements IScalableEffect, and ignores any other effect.
 */
using UnityEngine;

public class ScalableEffectModifier : EffectModifier
{
	public float scalar;

	public override void ModifyEffect(Effect effect)
	{
		IScalableEffect scalableEffect = effect as IScalableEffect;
		if (scalableEffect != null)
		{
			scalableEffect.ScaleEffect(scalar);
		}
	}
}
