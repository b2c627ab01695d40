/*
 * Each tick asks AIVision to look and, on a sighting, sets target and reports the sighting to
 * AITarget; the node succeeds whether or not anything was seen.
 */
using UnityEngine;

public class AIVisionLeaf : TargetLeaf {

	AIVision aiVision;
	AITarget aiTarget;

	protected override BTree.BTStatus BehaviorUpdate() {
		AIObjectSighting sighting;
		if(aiVision.Look (out sighting)) {
			target = sighting.visible.transform;
			if(aiTarget) {
				aiTarget.ReportSighting(sighting);
			}
		}
		// Without a sighting, target keeps its earlier value.
		return BTree.BTStatus.Success;
	}

	protected override void OnStart() {
		if (aiTransform) {
			aiTarget = aiTransform.GetComponent<AITarget>();
			aiVision = aiTransform.GetComponent<AIVision>();
		}
		if (!aiTarget || !aiVision) {
			Disable ();
			Debug.LogError (name + ": Disabling because can't find required references");
		}
	}
}
