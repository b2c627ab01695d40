using UnityEngine;

// Contains a variable for a target and a method for setting the target. Useful for
// leaf nodes that are looking for objects to act on.
public class TargetLeaf : BTree.Behavior {

	Transform _target;
	public Transform target {
		get { return _target; }
		// The event fires only for non-null targets, so clearing the target does not notify.
		set {
			_target = value;
			// Fire the on set event.
			if(_target != null && targetSet != null && targetSet != null)
				targetSet(_target);
		}
	}
	// Called when the target is set.
	public event System.Action<Transform> targetSet;
}
