/*
 * Each tick copies the transform of the AIHearing component's last heard sound into target, or
 * clears target when there is none, and always succeeds.
 */
using UnityEngine;

public class AIHearingLeaf : TargetLeaf {
	public bool dbg;

	AIHearing _hearing;

	protected override BTree.BTStatus BehaviorUpdate() {
		AISound sound = _hearing.lastHeardSound;
		if(sound != null) {
			target = sound.transform;
			return BTree.BTStatus.Success;
		}
		// Clearing with null does not fire targetSet, since TargetLeaf raises it only for a
		// non-null value.
		target = null;
		return BTree.BTStatus.Success;
	}

	protected override void OnStart() {
		if (aiTransform) {
			_hearing = aiTransform.GetComponent<AIHearing>();
		}
		if (!_hearing) {
			Disable ();
			Debug.LogError (name + ": Disabling because can't find required references");
		}
	}
}
