/*
 * Lets the hit modifier apply only when the hit object, or one of its ancestors, is a GameUnit
 * facing the same general way as the player.
 */
using UnityEngine;

public class BehindTargetConditionalHitModifier : ConditionalHitMessageModifier 
{
	protected override bool CheckConditions(HitMessage hit, RaycastHit rayHit)
	{
		GameUnit unit = rayHit.transform.GetComponentInAncestors<GameUnit>();

		if(unit)
		{
			Vector3 forward = unit.transform.forward;
			
			Vector3 playerForward = Player.instance.transform.forward;
			
			// A positive dot product means the two forward vectors are less than 90 degrees apart;
			// an exactly perpendicular result of 0 fails.
			if(Vector3.Dot(forward,playerForward) > 0)
			{
				return true;
			}
		}

		return false;
	}
}
