/*
 * At Start, finds a game event by name and subscribes ApplyEffects or UnApplyEffects to its start
 * or its end, as the two flags choose. On destroy, it unsubscribes the same handler.
 */
using UnityEngine;

public class ApplyEffectsOnEvent : EffectApplier {

	public string eventName;
	public bool onEventEnd;
	public bool unApplyEffects;
	private GameEvent gameEvent;

	protected override void Start () {
		gameEvent = EventMaster.GetEvent(eventName);
		if (gameEvent) {
			if (onEventEnd) {
				if (unApplyEffects) {
					gameEvent.endAction += UnApplyEffects;
				} else {
					gameEvent.endAction += ApplyEffects;
					// When applying on event end, the effects are also applied at once if the
					// event is already inactive, so they match the current state.
					if (!gameEvent.IsEventActive()) {
						ApplyEffects();
					}
				}
			} else {
				if (unApplyEffects) {
					gameEvent.startAction += UnApplyEffects;
				} else {
					gameEvent.startAction += ApplyEffects;
					if (gameEvent.IsEventActive()) {
						ApplyEffects();
					}
				}
			}
		}
	}

	protected override void OnDestroy () {
		base.OnDestroy();
		if (gameEvent) {
			if (onEventEnd) {
				if (unApplyEffects) {
					gameEvent.endAction -= UnApplyEffects;
				} else {
					gameEvent.endAction -= ApplyEffects;
				}
			} else {
				if (unApplyEffects) {
					gameEvent.startAction -= UnApplyEffects;
				} else {
					gameEvent.startAction -= ApplyEffects;
				}
			}
		}
	}


}
