/*
 * Base for nodes with an ordered child list: InitialStart hands the AI transform down to every
 * child, the child index is reset on each activation, and by default ending this node terminates
 * any child still running.
 */
using UnityEngine;
using System.Collections.Generic;

namespace BTree {
	public abstract class Composite : Behavior {

		int _currentChildIndex = 0;
		public List<Behavior> children = new List<Behavior>();

		public Behavior currentChild {
			get { 
				if(_currentChildIndex < children.Count) {
					return children[_currentChildIndex];
				} else {
					return null;
				}
			}
		}

		public override void InitialStart(Transform t) {
			base.InitialStart(t);
			foreach(Behavior child in children) {
				child.InitialStart(t);
			}
		}

		/// <summary>
		/// Advances the index and returns null once it passes the last child, as currentChild also
		/// does.
		/// </summary>
		protected virtual Behavior NextChild() {
			_currentChildIndex ++;
			if(_currentChildIndex < children.Count) {
				return children[_currentChildIndex];
			}
			return null;
		}

		protected void ResetChildIndex() {
			_currentChildIndex = 0;
		}

		protected override void OnIntialize () {
			ResetChildIndex();
		}

		protected override void OnTerminate () {
			foreach(Behavior child in children) {
				if(child.status == BTStatus.Running) {
					child.Terminate();
				}
			}
		}
	}
}
