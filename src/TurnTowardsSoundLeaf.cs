/*
 * Turns the AI toward the object that made the last heard sound and succeeds, or fails when
 * nothing has been heard. Both components come from the AI object in OnStart.
 */
using UnityEngine;
using BTree;

public class TurnTowardsSoundLeaf : Behavior 
{
	AIHearing aiHearing;
	AIMovement aiMovement;

	protected override BTStatus BehaviorUpdate()
	{
		if( aiHearing.heardSound )
		{
			aiMovement.TurnTowards(aiHearing.lastHeardSound.transform.position);

			return BTStatus.Success;
		}

		return BTStatus.Failure;
	}

	protected override void OnStart()
	{
		if( aiTransform )
		{
			aiHearing = aiTransform.GetComponent<AIHearing>();
			aiMovement = aiTransform.GetComponent<AIMovement>();
		}

		if( !aiHearing || !aiMovement )
		{
			Disable ();
			Debug.LogError (name + ": Disabling because can't find required references");
		}
	}
}
