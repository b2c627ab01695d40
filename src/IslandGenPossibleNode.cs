/*
 * Runs an island-generation node only when a roll from the island's random iterator is at most
 * runChance; a failed roll either completes the node anyway or finalizes it at once without
 * running it.
 */
using UnityEngine;

public class IslandGenPossibleNode : IslandGenTreeNode {
	public bool runChildrenAnyway;
	public float runChance = 1;

	bool _runChanceMet;

	public override void Run() {
		var roll = rand.NextNormalized();

		if (roll <= runChance) {
			_runChanceMet = true;
			base.Run();
		}
		else {
			_runChanceMet = false;
			if (runChildrenAnyway) {
				RunComplete();
			}
			else {
				onFinalizedObserver.Notify();
				if (parent) {
					parent.ChildFinalized();
				}
			}
		}
	}

	protected override void FinalizeNode() {
		// A failed roll skips OnFinalize, but the node still notifies and reports to its parent.
		if (nodeEnabled && _runChanceMet) {
			OnFinalize();
		}
		onFinalizedObserver.Notify();
		if (parent) {
			parent.ChildFinalized();
		}
	}
}
