/*
 * Multiplies a duration effect's duration and tick length by the scalars when the conditions pass;
 * other effect types are left unchanged.
 */
using UnityEngine;

public class DurationEffectModifier : EffectModifier
{
	public float durationScalar = 1.0f;
	public float tickLengthScalar = 1.0f;

	public override void ModifyEffect(Effect effect)
	{
		if (!CheckConditions())
		{
			return;
		}

		DurationEffect durationEffect = effect as DurationEffect;
		if (durationEffect == null)
		{
			return;
		}

		// For example, a duration of 10 with a durationScalar of 1.5 becomes 15.
		durationEffect.duration = durationEffect.duration * durationScalar;
		durationEffect.tickLength = durationEffect.tickLength * tickLengthScalar;
	}
}
