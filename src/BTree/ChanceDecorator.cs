/*
 * Rolls once per activation, in OnIntialize, whether to pass; a passing roll ticks the child, or
 * succeeds when there is none, and a failed roll fails.
 */
using UnityEngine;

namespace BTree {
	public class ChanceDecorator : Decorator {
		
		[Range(0,1)]
		public float chance = .5f;
		
		BTStatus _rolledStatus;
		
		protected override BTStatus BehaviorUpdate () {
			if(_rolledStatus == BTStatus.Running) {
				if(child) {
					return child.Tick();
				}else {
					return BTStatus.Success;
				}
			}else {
				return BTStatus.Failure;
			}
		}
		
		protected override void OnIntialize () {
			if(RandomExtensions.Roll (chance)) {
				_rolledStatus = BTStatus.Running;
			}else {
				_rolledStatus = BTStatus.Failure;
			}
		}
	}
}
