using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace BTree {
	public class BehaviorTreeRoot : MonoBehaviour {
		public bool runOnStart = false;

		public Transform aiTransform;

		public Behavior child;

		bool _treeInitialized = false;
		bool _running = false;

		public bool isRunning {
			get { return _running; }
		}

		// Run the tree.
		public void Run() {
			if(!child) {
				return;
			}

			// The tree is set up only once, however many times Run is called.
			if(!_treeInitialized) {
				_treeInitialized = true;
				child.InitialStart(aiTransform);
			}

			// Guards against starting a second ticking coroutine.
			if(!_running) {
				_running = true;
				StartCoroutine("TickTree");
			}
		}

		// Stop the tree.
		public void Stop() {
			// The ticking stops at once, so a Run in the same frame starts the only one; running
			// nodes are not terminated.
			_running = false;
			StopCoroutine("TickTree");
		}

		void Start() {
			// Falls back to the first Behavior in children when none is assigned.
			if(!child) {
				child = GetComponentInChildren<Behavior>();
			}
			
			if(runOnStart) {
				Run();
			}
		}

		IEnumerator TickTree() {
			// Keep ticking until the tree isn't running.
			while(_running) {
				// The root ignores the status and ticks again every frame.
				child.Tick();
				yield return null;
			}
		}
	}
}
