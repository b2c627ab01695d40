/*
 * Returns Running until a random time between minSeconds and maxSeconds after activation, then
 * ticks the child; starting at time 100 with 15 and 45, it waits until somewhere from 115 to 145.
 */
using UnityEngine;

namespace BTree {
	public class Timer : Decorator {
		public float minSeconds = 15f;
		public float maxSeconds = 45f;
		
		float _endTime;
		
		protected override BTStatus BehaviorUpdate () {
			if(Time.time > _endTime) {
				if(child) {
					return child.Tick();
				} else {
					return BTStatus.Success;
				}
			} else {
				return BTStatus.Running;
			}
		}

		protected override void OnIntialize () {
			_endTime = Time.time + Random.Range(minSeconds, maxSeconds);
		}
	}
}
