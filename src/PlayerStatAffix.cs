/*
 * Adds each configured stat change to the player's UnitStats while active and applies the negated
 * values on removal. Nothing happens if the player had no UnitStats at Start. The description
 * gives one line per change, value first; a value of 5 starts its line with 5 and then the stat.
 */
using UnityEngine;

public class PlayerStatAffix : ItemAffix, IDescription
{
    public UnitStatValue[] statChanges;
    private UnitStats _unitStats;

    public override void ApplyEffect() {
        if(!_unitStats) return;

        foreach (var statChange in statChanges) {
            _unitStats.ModifyStat(statChange.stat, statChange.value);
        }
    }

    public override void RemoveEffect() {
        if (!_unitStats) return;

        foreach (var statChange in statChanges) {
            _unitStats.ModifyStat(statChange.stat, -statChange.value);
        }
    }

    protected override void Start() {
        _unitStats = Player.instance.transform.GetComponent<UnitStats>();
    }

    public override string description {
        get {
            string builder = string.Empty;

            foreach (var statCange in statChanges) {
                builder += "\n" + statCange.value + " " + statCange.stat;
            }

            return builder;
        }
    }
}
