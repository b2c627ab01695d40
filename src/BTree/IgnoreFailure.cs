/*
 * Passes Running through and reports any finished child, whether it succeeded or failed, as
 * Success.
 */
using UnityEngine;

namespace BTree {
	public class IgnoreFailure : Decorator {
		
		protected override BTStatus BehaviorUpdate() {
			var status = child.Tick ();
			if(status != BTStatus.Running) {
				return BTStatus.Success;
			}
			return BTStatus.Running;
		}
	}
}
