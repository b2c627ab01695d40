/*
 * Returns Success or Failure from returnVal on every tick, never Running.
 */
using UnityEngine;

namespace BTree {
	public class BoolLeaf : Behavior {

		public bool returnVal = true;

		protected override BTStatus BehaviorUpdate () {
			if(returnVal) {
				return BTStatus.Success;
			} else {
				return BTStatus.Failure;
			}
		}
	}
}
