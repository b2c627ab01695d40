/*
 * Passes once for each healthLowered event from UnitStats: the event sets a flag and the next
 * CheckState clears it, so several hits between checks count as one.
 */
using UnityEngine;

public class RecentlyDamagedDecorator : CheckStateDecorator {
	
	public float secondsThreshold = 1;
	UnitStats unitStats;
	bool tookDamage;
	
	protected override bool CheckState() {
		if (tookDamage) {
			tookDamage = false;
			return true;
		}

		return false;
	}

	protected override void OnStart() {
		base.OnStart ();
		if (aiTransform) {
			unitStats = aiTransform.GetComponent<UnitStats>();
		}
		
		if (!unitStats) {
			Disable();
			Debug.LogError (name + ": Disabling because can't find required references");
		} else {
			unitStats.healthLowered += OnTakeDamage;
		}
	}

	void OnTakeDamage() {
		tookDamage = true;
	}
}
