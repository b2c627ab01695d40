using UnityEngine;

namespace BTree {
	// Try each child in succession until one fails. Requires all children to succeed
	// in order to have this node succeed its evaluation.
	public class Sequence : Composite {
		protected override BTStatus BehaviorUpdate() {

			// Resumes at the child that was running last tick.
			Behavior child = currentChild;

			if(child == null) {
				return BTStatus.Success;
			}
			var status = child.Tick();
			if(status == BTStatus.Running) {
				return BTStatus.Running;
			}
			if(status == BTStatus.Success) {
				child = NextChild();
				if(child == null) {
					return BTStatus.Success;
				}
				// Recurses so later children that finish at once complete in the same tick.
				return BehaviorUpdate();
			}
			if(status == BTStatus.Failure) {
				return BTStatus.Failure;
			}
			Debug.LogError ("Unexpected Status");
			return BTStatus.Failure;
		}
	}
}
