/*
 * Fails until it has been ticked more than maxCount times, then ticks the child; with maxCount 2
 * the third tick passes, and loopCount restarts the count after each pass.
 */
using UnityEngine;

namespace BTree {
	public class Counter : Decorator {
		
		public int maxCount;
		int _count = 0;
		
		public bool loopCount = false;
		
		protected override BTStatus BehaviorUpdate () {
			_count ++;
			
			if(_count > maxCount) {
				if(loopCount) {
					_count = 0;
				}
				if(child) {
					return child.Tick();
				} else {
					return BTStatus.Success;
				}
			} else {
				return BTStatus.Failure;
			}
		}
	}
}
