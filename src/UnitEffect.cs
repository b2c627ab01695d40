/*
 * Base for duration effects on a unit. Apply looks up UnitStats and GameUnit on the parent before
 * the base apply runs, so subclasses can use them in their hooks.
 */
using UnityEngine;

/// <summary>
/// Base class for effects that operate on a unit
/// </summary>
public abstract class UnitEffect : DurationEffect {

	public UnitEffectTag[] unitEffectTags;
	protected UnitStats unitStats;
	protected GameUnit gameUnit;

	public override void Apply () {
		unitStats = transform.parent.GetComponent<UnitStats>();
		gameUnit = transform.parent.GetComponent<GameUnit>();
		base.Apply();
	}

	public bool HasTag(UnitEffectTag unitEffectTag) {
		if (unitEffectTags != null) {
			foreach (UnitEffectTag tag in unitEffectTags) {
				if (tag == unitEffectTag)
					return true;
			}
		}

		return false;
	}

	public override Effect Transfer(Transform target ) {
		// Transfers to a GameUnit found among the target's ancestors, or returns null when there
		// is none.
		GameUnit targetUnit = target.GetComponentInAncestors<GameUnit>();
		if (targetUnit) {
			return base.Transfer (targetUnit.transform); 
		}
		return null;
	}
}
