using UnityEngine;

/// <summary>
/// Teleports the player from above, hopefully to the ground below to free them.
/// </summary>
public class GroundPlayerEffect : Effect
{
	protected override void OnApply()
	{
		RaycastHit hit;
		// Casts from 1000 above the effect downward for up to 3000, ignoring the player's own
		// colliders, then lifts the player 2 units above the hit.
		if (Physics.Raycast(transform.position + new Vector3(0, 1000, 0), -Vector3.up, out hit, 3000, LayerMaskMaster.GetMask(LayerMaskType.PhysicalMinusPlayer)))
		{
			Player.instance.transform.position = hit.point + new Vector3(0, 2, 0);
		}
	}
}
