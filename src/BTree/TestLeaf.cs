/*
 * Behavior-tree leaf that reports Running until the timer has run out since OnIntialize, printing
 * the time left each update, and then returns the configured status.
 */
using UnityEngine;
using BTree;

namespace BTree
{
	public class TestLeaf : Behavior 
	{
		public float timer = 3f;

		public BTStatus returnVal = BTStatus.Success;

		float startTime;

		protected override BTStatus BehaviorUpdate ()
		{
			float timeLeft = timer - (Time.time - startTime);
			print(name + ": time left " + timeLeft);

			if (timeLeft > 0)
				return BTStatus.Running;
			else
				return returnVal;
		}

		protected override void OnIntialize()
		{
			startTime = Time.time;
		}
	}
}
