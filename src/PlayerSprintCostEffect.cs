/*
 * Adds sprintCostAddition to the player's sprint stamina rate while applied and subtracts it on
 * removal, so the default of -5 lowers the sprint cost.
 */
using UnityEngine;

/// <summary>
/// sprint reduction effect
/// </summary>
public class PlayerSprintCostEffect : UnitEffect {
	public float sprintCostAddition = -5f;

	protected override void OnApply() {
		PlayerMovement movement = Player.instance.GetComponent<PlayerMovement>();
		if (movement) {
			movement.sprintStaminaConsumptionRate += sprintCostAddition;
		}
	}

	protected override void OnRemove() {
		// Removal leaves the rate alone when there is no player instance.
		if (Player.instance) {
			PlayerMovement movement = Player.instance.GetComponent<PlayerMovement>();
			if (movement) {
				movement.sprintStaminaConsumptionRate -= sprintCostAddition;
			}
		}
	}

}
