using UnityEngine;

/// <summary>
/// Every tick sends a copy of the same hit to the unit, so total damage grows with the number of ticks.
/// </summary>
public class DamageOverTimeEffect : UnitEffect {
	
	public HitMessage damagePerTick;

	protected override void OnTick () {
		base.OnTick();
		if (gameUnit) {
			gameUnit.OnGameUnitHit(damagePerTick.Copy());
		}
	}
}
