/*
 * While applied, listens to the player's raw incoming damage and uses up combat stamina equal to
 * the hit's total power times staminaConsumedPerDamage.
 */
using UnityEngine;

public class StaminaConsumedOnPlayerDamaged : Effect {
	public float staminaConsumedPerDamage = 1f;
	public bool applyEffectsOnNoStamina = true;
	
	protected override void OnApply () {
		base.OnApply();
		Player.gameUnit.rawDamageIncomingEvent += OnPlayerHit;
	}
	
	protected override void OnRemove () {
		base.OnRemove();
		Player.gameUnit.rawDamageIncomingEvent -= OnPlayerHit;
	}
	
	private void OnPlayerHit(HitMessage hit) {
		float damage = hit.totalPower;
		float amountToConsume = damage * staminaConsumedPerDamage;

		Player.combatStaminaController.UsePartialStamina(amountToConsume);

		// Once stamina reads exactly 0, calls Effect.Transfer with this effect's transform and the
		// player's transform.
		if (applyEffectsOnNoStamina && Player.unitStats.GetStat(UnitStat.CombatStamina) == 0) {
			Effect.Transfer(transform, Player.instance.transform);
		}
	}

	public override string description {
		get {
			return "\n" + staminaConsumedPerDamage + " Stamina Consumed Per Damage";
		}
	}

}
