/*
 * Runs a node and then its children one at a time, each child reporting back through
 * ChildFinalized before the next starts. Initialize must come first: it resets the child index and
 * links each child's parent. OnRun by default finishes at once; an override that works over time
 * calls RunComplete when done. After the last child, FinalizeNode notifies observers and the
 * parent, which then moves on in turn.
 */
using UnityEngine;


// The base class for AsyncTree components, it's up to the user to determine the
// behavior of the script when it gets run and unrun.
public class AsyncTreeNode : MonoBehaviour {

	public AsyncTreeNode[] children;
	public bool nodeEnabled = true;

	[HideInInspector]
	public AsyncTreeNode parent;
	public Observer onFinalizedObserver = new Observer();

	int _currentChildIndex;
	bool _isRunning;
	bool _unrunOnRunComplete;

	// Prepare the node for running.
	public virtual void Initialize() {
		if (!nodeEnabled)
			return;

		_currentChildIndex = 0;
		OnInitialize ();

		foreach(AsyncTreeNode node in children) {
			node.parent = this;
			node.Initialize();
		}
	}



	// Run the node.
	public virtual void Run() {
		// A disabled node, or one whose run condition fails, reports itself finished to its parent
		// without running itself or its children.
		if (!nodeEnabled || !OnCheckRunCondition()) {
			if (parent) {
				parent.ChildFinalized();
				return;
			}
		}
		_isRunning = true;
		OnRun ();
	}

	// Unrun the node.
	public virtual void UnRun() {
		if (_isRunning) {
			_unrunOnRunComplete = true;
		}

		foreach(AsyncTreeNode node in children) {
			node.UnRun();
		}

		OnUnRun ();
	}

	public virtual void ChildFinalized() {
		// With two children, child 0 finishing makes the index 1 and runs child 1; child 1
		// finishing makes it 2, which ends this node.
		_currentChildIndex ++;
		if(_currentChildIndex >= children.Length) {
			FinalizeNode();
		} else {
			RunNextChild();
		}
	}

	public virtual void Start() {}

	protected virtual void FinalizeNode() {
		if(nodeEnabled)
			OnFinalize ();
		onFinalizedObserver.Notify();
		if(parent) parent.ChildFinalized();
	}

	protected virtual void RunComplete() {
		_isRunning = false;
		if (_unrunOnRunComplete) {
			_unrunOnRunComplete = false;
			OnUnRun();
		}
		if(children.Length == 0) {
			FinalizeNode();
		} else {
			RunNextChild();
		}
	}

	void RunNextChild() {
		children [_currentChildIndex].Run ();
	}

	protected virtual void OnInitialize() {}
	protected virtual void OnRun() { 
		RunComplete();
	}
	protected virtual void OnFinalize() {}
	protected virtual bool OnCheckRunCondition() { return true; }
	protected virtual void OnUnRun() {}
}
