/*
 * Stamina effect that adds each listed stat value to the player's UnitStats when initialized and
 * subtracts it when terminated. Nothing happens if the player has no UnitStats.
 */
using UnityEngine;

/*
 * Provides increased stats for a period of time when the player is
 * collecting this food.
 */
public class StatIncreaseFood : StaminaEffect {

    public UnitStatValue[] stats;

    protected override void OnInitialize()
    {
        UnitStats unitStats = Framework.playerGameObject.GetComponent<UnitStats>();
        
        if(unitStats)
        {
            foreach (UnitStatValue val in stats)
            {
                unitStats.ModifyStat(val.stat, val.value);
            }
        }
    }

    protected override void OnTerminate()
    {
        UnitStats unitStats = Framework.playerGameObject.GetComponent<UnitStats>();
        
        if(unitStats)
        {
            foreach (UnitStatValue val in stats)
            {
                // Example: a value of 5 adds 5 on initialize, then 5 is subtracted here.
                unitStats.ModifyStat(val.stat, -val.value);
            }
        }
    }

    protected override StaminaEffect AddCopyToGO(GameObject go)
    {
        StatIncreaseFood effect = go.AddComponent<StatIncreaseFood>();
        // The array is shared by reference with the source effect, not duplicated.
        effect.stats = stats;
        return effect;
    }

    /// <summary>
    /// Replaces the base description, so the special food amount is not listed; an empty stats
    /// array gives an empty string.
    /// </summary>
    public override string description
    {
        get
        {
            string desc = string.Empty;
            foreach (UnitStatValue statVal in stats)
            {
                desc += statVal.description;
            }
            return desc;            
        }
    }
}
