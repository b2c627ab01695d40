using UnityEngine;

public static class RandomExtensions
{
    /// <summary>
    /// Roll the dice given a 0.0f-1.0f chance.
    /// </summary>
    /// <param name="chance">0.0f-1.0f value for determining chance</param>
    public static bool Roll(float chance)
    {
        // Uses <= so a chance of 1 always passes, even when Random.value returns 1.
        return Random.value <= chance ? true : false;
    }
}
