/*
 * Stores the position of the transform last set on the linked target leaf and turns the AI toward
 * it. It fails until a target is set, and a target at the world origin counts as unset.
 */
using UnityEngine;
using BTree;

public class TurnTowardsPositionLeaf : Behavior 
{
	public TargetLeaf targetLeaf;
	public AIMovement aiMovement;

	Vector3 _position = Vector3.zero;

	protected override void OnStart()
	{
		targetLeaf.targetSet += OnTargetSet;
		if( !aiMovement && aiTransform )
			aiMovement = aiTransform.GetComponent<AIMovement>();
	}

	void OnTargetSet(Transform t)
	{
		_position = t.position;
	}

	protected override BTStatus BehaviorUpdate()
	{
		if( _position != Vector3.zero )
		{
			aiMovement.TurnTowards(_position);
			return BTStatus.Success;
		}
		else
		{
			return BTStatus.Failure;
		}
	}
}
