/*
 * While applied, applies every Effect on effectsTransform when the event starts and unapplies them
 * when it ends. An event that is already active is started at once, and removal closes it first.
 */
using UnityEngine;

public class ApplyEffectsOnEventEffect : Effect {

	public GameEvent gameEvent;
	public Transform effectsTransform;

	private Effect[] _effects;

	protected override void OnApply () {
		gameEvent.startAction += OnEventBegin;
		gameEvent.endAction += OnEventEnd;
		
		if (gameEvent.IsEventActive()) {
			OnEventBegin();
		}
	}
	
	protected override void OnRemove () {
		if (gameEvent.IsEventActive()) {
			OnEventEnd();
		}
		
		gameEvent.startAction -= OnEventBegin;
		gameEvent.endAction -= OnEventEnd;
	}

	private void OnEventBegin() {
		_effects = effectsTransform.GetComponents<Effect>();
		foreach (Effect e in _effects) {
			e.Apply();
		}
	}

	private void OnEventEnd() {
		foreach (Effect e in _effects) {
			e.UnApply();
		}
	}
}
