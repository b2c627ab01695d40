/*
 * Charges normal stamina for combat stamina regeneration. While that fails, it lowers
 * CombatStaminaRegenRate once; it restores that amount when payment succeeds.
 */
using UnityEngine;

public class PlayerCombatStaminaController : CombatStaminaController {

	public float normalStaminaPerCombatStamina = 0.01f;
	public float noFoodPenalty = 7.0f;
	private float penaltyApplied;
	
	protected override void Update () {
		float regenAmount = _staminaRegenSpeed * Time.deltaTime;
		if(!PlayerStamina.instance.UseStamina(normalStaminaPerCombatStamina * regenAmount, PlayerStamina.StaminaTag.Passive))
		{
			if(penaltyApplied == 0.0f)
			{
				_unitStats.ModifyStat(UnitStat.CombatStaminaRegenRate, -noFoodPenalty);
				// Storing the amount lets the restore undo exactly what was subtracted.
				penaltyApplied = noFoodPenalty;
			}
		}
		else if(penaltyApplied > 0.0f)
		{
			_unitStats.ModifyStat(UnitStat.CombatStaminaRegenRate, penaltyApplied);
			penaltyApplied = 0.0f;
		}

		base.Update();
	}
}
