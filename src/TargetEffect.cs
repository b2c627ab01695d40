/*
 * An effect that carries a settable target transform and nothing else.
 */
using UnityEngine;

public class TargetEffect : Effect {

	private Transform _target;

	public Transform target {
		get {
			return _target;
		}
		set {
			_target = value;
		}
	}
}
