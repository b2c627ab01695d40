/*
 * Refreshes the assigned campfire's light and particles whenever the PeriodicUpdater base calls
 * OnUpdate.
 */
using UnityEngine;

public class CampfirePeriodicUpdater : PeriodicUpdater
{
	public Campfire campfire;

    protected override void OnUpdate()
    {
        campfire.UpdateVisuals();
    }
}
