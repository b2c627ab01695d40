using UnityEngine;

// The AsyncTree object will manage and execute multiple AsyncTreeNode objects
// in a 'very' roughly 'tipsy' turvy binary-like tree.
public class AsyncTree : MonoBehaviour {

	public AsyncTreeNode[] children;

	public Observer onRunCompleteObserver = new Observer();

	int _rootIndex;

	// Prepare and execute the tree.
	public void Run() {
		// Roots run one after another; OnRootFinalized advances the index when each finishes.
		_rootIndex = 0;
		// With no roots, completion is reported at once.
		if(children.Length > 0) RunTree (children[0]);
		else onRunCompleteObserver.Notify();
	}

	// Unrun the tree (ie, stop the currently executing code).
	public void UnRun() {
		// Every root is unrun, not only the current one.
		foreach(AsyncTreeNode node in children) {
			node.UnRun();
		}
	}

	/// <summary>
	/// Registered in Start on every root, so each root's finalization starts the next.
	/// </summary>
	public void OnRootFinalized() {
		_rootIndex ++;
		if(_rootIndex >= children.Length) {
			onRunCompleteObserver.Notify();
		} else {
			RunTree(children[_rootIndex]);
		}
	}

	public void RunTree(AsyncTreeNode rootNode) {
		rootNode.Initialize ();
		rootNode.Run ();
	}

	void Start() {
		foreach(AsyncTreeNode node in children) {
			node.onFinalizedObserver.Register (OnRootFinalized);
		}
	}

	void RunNextTree() {

	}
}
