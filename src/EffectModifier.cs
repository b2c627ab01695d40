using UnityEngine;

/// <summary>
/// Changes an effect as it is applied. Effect.Apply runs the modifiers in the effect's immediate
/// children.
/// </summary>
public abstract class EffectModifier : Conditional
{
	public abstract void ModifyEffect(Effect effect);
}
