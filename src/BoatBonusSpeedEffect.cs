using UnityEngine;

/// <summary>
/// Temporarily adds bonus speed to BoatMaster speed bonus when active.
/// </summary>

public class BoatBonusSpeedEffect : Effect
{
	public float amount = 10.0f;

	protected override void OnApply()
	{
		// Shared static bonus, so several active effects add together.
		BoatMaster.speedBonus += amount;
	}

	protected override void OnRemove()
	{
		BoatMaster.speedBonus -= amount;
	}
}
