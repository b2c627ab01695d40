using UnityEngine;
using System;

/// <summary>
/// This class is a go-between for animations and the script it toggles on when it plays. 
/// </summary>
[RequireComponent(typeof(Animator))]
public class AnimationEventCatcher : MonoBehaviour {
	public event Action initialAnimationEvent;
	public event Action finalAnimationEvent;

	/// <summary>
	/// Called by name from animation events on the Animator clip, so the method names must not
	/// change.
	/// </summary>
	public void OnAnimationEventInitial() {
		if(initialAnimationEvent != null) {
			initialAnimationEvent();
		}
	}

	public void OnAnimationEventFinal() {
		if(finalAnimationEvent != null) {
			finalAnimationEvent();
		}
	}
}
