using UnityEngine;

namespace BTree {
	// Try each child in succession until one fails. Requires all children to succeed
	// in order to have this node succeed its evaluation.
	public class Sequence : Composite {
		protected override BTStatus BehaviorUpdate() {

			// Resumes at the child that was running last tick.
			Behavior c = currentChild;

			if(c == null) {
				return BTStatus.Success;
			}
			var status = c.Tick();
			if(status == BTStatus.Running) {
				return BTStatus.Running;
			}
			if(status == BTStatus.Success) {
				c = NextChild();
				if(c == null) {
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
