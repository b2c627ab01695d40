/*
 * While applied, adds the sibling HitMessageFilter to the unit's hit filters, and removal takes
 * that same filter out.
 */
using UnityEngine;

[RequireComponent(typeof(HitMessageFilter))]
public class AddHitFilterEffect : UnitEffect {
	private HitMessageFilter _filter;

	protected override void OnApply () {
		base.OnApply();
		_filter = GetComponent<HitMessageFilter>();
		gameUnit.hitMessageFilters.Add(_filter);
	}
	
	protected override void OnRemove () {
		base.OnRemove();
		gameUnit.hitMessageFilters.Remove(_filter);
	}
}
