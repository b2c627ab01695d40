using UnityEngine;

/// <summary>
/// Applies the effects on this object and its children in place, when its own conditions pass,
/// and unapplies them again. Subclasses decide when to call each.
/// </summary>
public class EffectApplier : Conditional
{
	public void ApplyEffects()
	{
		if (!CheckConditions())
		{
			return;
		}

		Effect[] effects = GetComponentsInChildren<Effect>();
		foreach (Effect effect in effects)
		{
			// Each effect's own conditions are checked as well, and an applied one is left alone.
			if (effect.CanApply(transform))
			{
				effect.Apply();
			}
		}
	}

	/// <summary>
	/// Not gated by the conditions, so effects never stay on because a condition changed.
	/// </summary>
	public void UnApplyEffects()
	{
		Effect[] effects = GetComponentsInChildren<Effect>();
		foreach (Effect effect in effects)
		{
			effect.UnApply();
		}
	}
}
