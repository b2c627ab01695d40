using UnityEngine;

namespace BTree {
	public class Behavior : MonoBehaviour {

		[HideInInspector]
		public BTStatus status = BTStatus.Invalid;
		// the root is the transform of the reference holder for the AI unit
		[HideInInspector]
		public Transform aiTransform = null;
		public bool nodeEnabled = true;

		/// <summary>
		/// A disabled node always fails. Status returns to Invalid after completion, so the next
		/// tick initializes again.
		/// </summary>
		public BTStatus Tick() {
			if(!nodeEnabled) {
				return BTStatus.Failure;
			}

			if(status == BTStatus.Invalid) {
				OnIntialize();
				status = BTStatus.Running;
			}
			status = BehaviorUpdate();
			if(status != BTStatus.Running) {
				OnTerminate();
				// The result is kept before the reset so callers see Success or Failure, never
				// Invalid.
				var result = status;
				status = BTStatus.Invalid;
				return result;
			}
			return status;
		}

		/// <summary>
		/// Used by parents to abort a running node and force a fresh start.
		/// </summary>
		public virtual void Terminate() {
			OnTerminate();
			status = BTStatus.Invalid;
		}

		public void Enable() {
			nodeEnabled = true;
		}

		public void Disable() {
			nodeEnabled = false;
		}

		// Called by the Behavior Tree Root at the start of the round.
		public virtual void InitialStart(Transform rootTransform) {
			aiTransform = rootTransform;
			OnStart ();
		}

		void Start() {
			
		}

		void Awake() {
			OnAwake();
		}

		protected virtual BTStatus BehaviorUpdate() {
			return status;
		}

		protected virtual void OnIntialize() {}
		protected virtual void OnTerminate() {}
		protected virtual void OnStart() {}
		protected virtual void OnAwake() {}
	}
}
