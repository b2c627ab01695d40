/*
 * Reticks the child until it fails or, when iterations is not -1, until it has succeeded that many
 * times; with iterations 3, the third success ends the loop.
 */
using UnityEngine;

namespace BTree {
	public class Loop : Decorator {

		public int iterations = -1;
		int _iterationCount = 0;
		
		protected override BTStatus BehaviorUpdate () {
			
			var status = child.Tick ();
			if(status == BTStatus.Failure) {
				return BTStatus.Failure;
			}
			
			if(status == BTStatus.Success && iterations > -1) {
				_iterationCount ++;
				if(_iterationCount >= iterations) {
					return BTStatus.Success;
				}
			}
			return BTStatus.Running;
		}

		protected override void OnIntialize() {
			_iterationCount = 0;
		}
	}
}
