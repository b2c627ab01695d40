using UnityEngine;

// For decorators that just check for a simple condition.
public abstract class CheckStateDecorator : BTree.Decorator {

	public bool not = false;

	protected abstract bool CheckState();

	protected override BTree.BTStatus BehaviorUpdate() {
		bool checkCondition = CheckState();
		
		// When not is set, the check result is inverted.
		if((!not && checkCondition) || (not && !checkCondition)) {
			if(child) {
				return child.Tick();
			}
			return BTree.BTStatus.Success;
		}
		return BTree.BTStatus.Failure;
	}
}
