/*
 * On apply, passes each listed stat value to the unit's ModifyStat, and on removal passes each
 * again with -1. HasStatBuff returns false when no list is set.
 */
using UnityEngine;

public class BuffStats : UnitEffect {
	public UnitStatValue[] statBuffs;

	public bool HasStatBuff(UnitStat stat) {
		if (statBuffs != null) {
			foreach (UnitStatValue statBuff in statBuffs) {
				if (statBuff.stat == stat) {
					return true;
				}
			}
		}
		
		return false;
	}

	protected override void OnApply () {
		foreach (UnitStatValue statBuff in statBuffs) {
			unitStats.ModifyStat(statBuff);
		}
	}
	
	protected override void OnRemove () {
		foreach (UnitStatValue statBuff in statBuffs) {
			unitStats.ModifyStat(statBuff, -1);
		}
	}
	
	public override string description {
		get {
			string desc = base.description;
			foreach (UnitStatValue statBuff in statBuffs) {
				// Each buff adds a line made of its value and stat name under the base
				// description.
				desc += "\n" + statBuff.value + " " + statBuff.stat;
			}
			return desc;
		}
	}

}
