/*
 * The resources map is static, so all instances share it: the first to tick with a key claims it
 * and ticks its child, while others with that key fail until the owner ends.
 */
using UnityEngine;
using System.Collections.Generic;

namespace BTree {
	public class ResourceControl : Decorator {
		
		public string resourceKey;
		
		static Dictionary<string, Behavior> resources = new Dictionary<string, Behavior>();
		
		protected override BTStatus BehaviorUpdate () {
			if(!resources.ContainsKey(resourceKey)) {
				resources[resourceKey] = this;
			}else if(resources[resourceKey] != this) {
				return BTStatus.Failure;
			}
			return child.Tick();
		}
		
		protected override void OnTerminate () {
			if(resources.ContainsKey(resourceKey) && resources[resourceKey] == this) {
				resources.Remove(resourceKey);
			}
		}
	}
}
