/*
 * Prints debugString with a prefix on every tick and succeeds.
 */
using UnityEngine;

public class DebugLeaf : BTree.Behavior {

	public string debugString;

	protected override BTree.BTStatus BehaviorUpdate() {
		print ("DEBUG LEAF: " + debugString);
		return BTree.BTStatus.Success;
	}
}
