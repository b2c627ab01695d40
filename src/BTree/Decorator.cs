using UnityEngine;

namespace BTree {
	public abstract class Decorator : Behavior {

		public Behavior child;

		public bool autoAssignChild = true;

		public override void InitialStart(Transform t) {
			base.InitialStart(t);
			if(child) {
				child.InitialStart(t);
			}
		}

		/// <summary>
		/// Aborts the child if it is left running when this node ends.
		/// </summary>
		protected override void OnTerminate () {
			if(child && child.status == BTStatus.Running) {
				child.Terminate();
			}
		}

		protected override void OnAwake () {
			// With no assigned child, the first child object's Behavior is used.
			if(!child && autoAssignChild && transform.childCount > 0) {
				child = transform.GetChild(0).GetComponent<Behavior>();
			}
		}
	}
}
