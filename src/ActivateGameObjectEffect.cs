/*
 * Activates targetGO on apply and deactivates it on removal, skipping both when no target is
 * assigned.
 */
using UnityEngine;

public class ActivateGameObjectEffect : DurationEffect
{
	public GameObject targetGO;

	protected override void OnApply()
	{
		if (targetGO)
		{
			targetGO.SetActive(true);
		}
	}

	protected override void OnRemove()
	{
		if (targetGO)
		{
			targetGO.SetActive(false);
		}
	}
}
