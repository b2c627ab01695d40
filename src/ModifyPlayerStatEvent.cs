/*
 * On start, adds each listed value to the player's UnitStats, and on end subtracts the same
 * values. A start followed by an end passes equal and opposite amounts.
 */
using UnityEngine;

public class ModifyPlayerStatEvent : GameEvent {

	public UnitStatValue[] statMods;

	public override void OnStartEvent() {
		base.OnStartEvent();

		UnitStats playerStats = Framework.playerTransform.GetComponent<UnitStats>();
	
		foreach (UnitStatValue statMod in statMods) {
			playerStats.ModifyStat(statMod.stat, statMod.value);
		}

		print ("player stat event applied");
	}

	public override void OnEndEvent() {
		base.OnEndEvent();
		
		UnitStats playerStats = Framework.playerTransform.GetComponent<UnitStats>();
		
		foreach (UnitStatValue statMod in statMods) {
			playerStats.ModifyStat(statMod.stat, -statMod.value);
		}

		print ("player stat event removed");
	}
}
