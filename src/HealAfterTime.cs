/*
 * Heals the stat by amount only when the effect is removed, and ScaleEffect multiplies that
 * pending amount.
 */
using UnityEngine;

public class HealAfterTime : UnitEffect, IScalableEffect {

	public UnitStat stat = UnitStat.Health;
	public float amount = 10f;
	
	public void ScaleEffect(float scalar) {
		amount *= scalar;
	}
	
	protected override void OnRemove () {
		if (unitStats) {
			unitStats.ModifyStat(stat, amount);
		} else {
			print ("no unit stats");
		}
		base.OnRemove();
	}
}
