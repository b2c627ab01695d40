/*
 * While applied, shifts concealment and camo on an AIVisible found among this object's ancestors,
 * and reverses both on removal. CanApply requires such a component above the target.
 */
using UnityEngine;

public class VisibilityEffect : DurationEffect {

	public float concealmentChange;
	public float camoChange;

	private AIVisible _aiVisible;

	protected override void OnApply() {
		_aiVisible = transform.GetComponentInAncestors<AIVisible>();
		if (_aiVisible) {
			_aiVisible.concealment += concealmentChange;
			_aiVisible.camo += camoChange;
		}
	}

	protected override void OnRemove() {
		// Uses the component cached in OnApply, so removal undoes the same object it changed.
		if (_aiVisible) {
			_aiVisible.concealment -= concealmentChange;
			_aiVisible.camo -= camoChange;
		}
	}

	public override bool CanApply(Transform target) {
		if (target.GetComponentInAncestors<AIVisible>()) {
			return true;
		}
		
		return false;
	}

	public override string description {
		get {
			string desc = base.description;
			if (concealmentChange != 0) {
				desc += "\n" + concealmentChange + " concealment";
			}

			if (camoChange != 0) {
				desc += "\n" + camoChange + " camouflage";
			}

			return desc;
		}
	}

}
