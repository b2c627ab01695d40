/*
 * On apply, adds each listed value to the player's stats, and on removal subtracts it, printing
 * each new value. Both steps do nothing when there is no player instance.
 */
using UnityEngine;

public class PlayerStatEffect : Effect {
	public UnitStatValue[] statChanges;

	protected override void OnApply() {
		if (Player.instance == null)
			return;
		
		UnitStats stats = Player.instance.transform.GetComponent<UnitStats>();

		foreach (UnitStatValue statMod in statChanges) {
			stats.ModifyStat(statMod.stat, statMod.value);
			print(statMod.stat + " is now " + stats.GetStat(statMod.stat));
		}
	}

	protected override void OnRemove() {
		if (Player.instance == null)
			return;

		UnitStats stats = Player.instance.transform.GetComponent<UnitStats>();
		
		foreach (UnitStatValue statMod in statChanges) {
			// The negated value reverses the amount passed in OnApply.
			stats.ModifyStat(statMod.stat, -statMod.value);
			print(statMod.stat + " is now " + stats.GetStat(statMod.stat));
		}
	}
}
