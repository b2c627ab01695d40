using UnityEngine;

/// <summary>
/// Compares the player's PlayerSwim.timeSinceInWater with threshold using compareType, and fails if
/// the player has no PlayerSwim.
/// </summary>
public class TimeSincePlayerInWaterCondition : Condition {
    public CompareType compareType;
    public float threshold;

    public override bool OnCheckCondition(object o)
    {
        PlayerSwim playerSwim = Player.instance.GetComponent< PlayerSwim >();
        if (playerSwim && CompareHelper.Compare(playerSwim.timeSinceInWater, threshold, compareType))
        {
            return true;
        }

        return false;
    }
}
