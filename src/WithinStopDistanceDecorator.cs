/*
 * Checks whether AITarget has a target closer than NavUnit.stopShortDistance, comparing squared 2D
 * distances measured from this node's own transform.
 */
using UnityEngine;

// Is there an active target where the object is within its stop distance.
public class WithinStopDistanceDecorator : CheckStateDecorator {
	AITarget aiTarget;
	NavUnit navUnit;
	
	protected override bool CheckState() {
		if (!aiTarget.hasTarget) {
			return false;
		}
		
		// With stopShortDistance 2 the limit is 4, so a distance of 1.5, which squares to 2.25,
		// counts as within.
		if ((aiTarget.target.position.ToVector2 () - transform.position.ToVector2 ()).sqrMagnitude < navUnit.stopShortDistance * navUnit.stopShortDistance) {
			return true;
		}
		
		return false;
	}

	protected override void OnStart () {
		if (aiTransform) {
			aiTarget = aiTransform.GetComponent<AITarget>();
			navUnit = aiTransform.GetComponent<NavUnit>();
		}

		if (!aiTarget || !navUnit) {
			Disable ();
			Debug.LogError (name + ": Disabling because can't find required references");
		}
	}
}
