using UnityEngine;

namespace BTree {
	// Will try each child sequentially under the selector until one succeeds or all fail.
	public class Selector : Composite {
		
		protected override BTStatus BehaviorUpdate () {
			// Re-evaluated from the first child every tick, so an earlier child can take over.
			ResetChildIndex();
			
			foreach(Behavior child in children) {
				var status = child.Tick();

				if(status == BTStatus.Running) {
					// Lower-priority children still running from earlier ticks are aborted.
					TerminateOtherRunningChildren(child);
					return BTStatus.Running;
				}
				
				if(status == BTStatus.Success) {
					// return success because we only need one child to succeed
					// to trigger success for the selector
					return BTStatus.Success;
				}
			}
			// Also returned when there are no children.
			return BTStatus.Failure;
		}

		void TerminateOtherRunningChildren(Behavior runningChild) {
			bool foundChild = false;
			foreach(var child in children) {
				if(foundChild && child.status == BTStatus.Running) {
					child.Terminate();
				}
				if(child == runningChild) {
					foundChild = true;
				}
			}
		}
	}
}
