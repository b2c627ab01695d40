/*
 * Reports the player's grid position as its success message; its apply step does nothing.
 */
using System;
using UnityEngine;


public class SextantClickEffect : ItemClickEffect
{
    protected override string GetSuccessMessage()
    {
        GridPosition playerGridPosition = IslandPlacement.instance.GetPlayerGridLoc();

        if (playerGridPosition != null)
        {
            // Grid position (-3, 2) reads "3 West, 2 North"; a zero counts as East or South.
            string eastOrWest = playerGridPosition.x < 0 ? "West" : "East";
            string northOrSouth = playerGridPosition.y > 0 ? "North" : "South";
            return
                String.Format("You are at location {0} {1}, {2} {3}",
                              Mathf.Abs(playerGridPosition.x),
                              eastOrWest,
                              Mathf.Abs(playerGridPosition.y),
                              northOrSouth);
        }
        else
        {
            // A null message shows nothing.
            return null;
        }
    }

    protected override void OnApply()
    {
    }
}
