/*
 * Each tick heals totalHealing divided by duration, times deltaTickTime; 10 over 5 with 0.5 ticks
 * gives 1.
 */
using UnityEngine;

public class HealOverTime : UnitEffect {

	public UnitStat statToHeal = UnitStat.Health;
	public float totalHealing = 10f;

	protected override void OnTick() {
		float tickHealing = totalHealing/duration;
		float normalizedHealAmount = tickHealing * deltaTickTime;

		unitStats.ModifyStat(statToHeal, normalizedHealAmount);
	}
}
