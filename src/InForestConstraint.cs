/*
 * Constraint that always passes: MeetsConstraint returns true.
 */
using UnityEngine;

public class InForestConstraint : IslandGenAddonConstraint 
{
    public override bool MeetsConstraint()
    {
        return true;
    }
}
