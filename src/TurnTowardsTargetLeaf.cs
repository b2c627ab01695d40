/*
 * Turns the AI toward its target's actual position, not the virtual position used for following,
 * and fails when there is no target. It disables itself when the components are missing.
 */
using UnityEngine;
using BTree;

public class TurnTowardsTargetLeaf : Behavior 
{
	AITarget    aiTarget;
	AIMovement  aiMovement;

	#region Monobehaviour Methods
	protected override BTStatus BehaviorUpdate()
	{
		if (aiTarget.hasTarget)
		{
			aiMovement.TurnTowards(aiTarget.target.position);

			return BTStatus.Success;
		}
		
		return BTStatus.Failure;
	}

	protected override void OnStart()
	{
		if (aiTransform) 
		{
			aiTarget   = aiTransform.GetComponent<AITarget>();
			aiMovement = aiTransform.GetComponent<AIMovement>();
		}
		
		if (!aiTarget || !aiMovement) {
			Disable();
			Debug.LogError (name + ": Disabling because can't find required references");
		}
	}
	#endregion
}
