/*
 * Ticks every unfinished child on each tick and ends as soon as enough children succeed or fail. A
 * negative threshold becomes the child count on activation, and the field keeps that value; by
 * default one failure fails the node and every child must succeed.
 */
using UnityEngine;
using System.Collections.Generic;

namespace BTree {
	public class Parallel : Composite {
		public int failuresToFail = 1;
		
		public int successesToSucceed = -1;
		
		int _successCount;
		
		int _failCount;
		
		List<Behavior> toRun = new List<Behavior>();
		
		protected override BTStatus BehaviorUpdate() {
			// Iterates over a copy because finished children are removed from toRun inside the
			// loop.
			Behavior[] childrenToTick = toRun.ToArray();
			foreach(Behavior child in childrenToTick) {
				BTStatus childStatus = child.Tick();
				if(childStatus != BTStatus.Running) {
					// if the child completed, remove it from the run list
					toRun.Remove(child);
					// if its a success, increment the success counter
					if(childStatus == BTStatus.Success) {
						_successCount++;
						if(_successCount >= successesToSucceed) {
							return BTStatus.Success;
						}
					// if its a failure, increment the failure counter
					} else if(childStatus == BTStatus.Failure) {
						_failCount++;
						if(_failCount >= failuresToFail) {
							return BTStatus.Failure;
						}
					} else {
						Debug.LogError ("Parallel: Unexpected behavior state");
					}
				}
			}
			return BTStatus.Running;
		}
		
		protected override void OnIntialize() {
			toRun.AddRange(children);
			_successCount = 0;
			_failCount = 0;
			if(failuresToFail < 0) {
				failuresToFail = this.children.Count;
			}
			if(successesToSucceed < 0) {
				successesToSucceed = this.children.Count;
			}
		}
		
		protected override void OnTerminate () {
			// Only children still in toRun are unfinished, so only those are terminated.
			foreach(Behavior child in toRun) {
				child.Terminate();
			}
			toRun.Clear();
		}
	}
}
