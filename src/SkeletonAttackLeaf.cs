/*
 * Behavior-tree leaf that starts the AI's attack once the attack duration has passed since the
 * last attack, and fails otherwise. The last attack time starts at negative infinity, so the first
 * update attacks at once.
 */
using UnityEngine;
using BTree;

public class SkeletonAttackLeaf : Behavior
{
	AIAttack _aiAttack;
	float _lastAttackTime = Mathf.NegativeInfinity;

	protected override BTStatus BehaviorUpdate ()
	{
		if( Time.time > _lastAttackTime + _aiAttack.variedAttackDuraiton )
		{
			_aiAttack.Attack();
			_lastAttackTime = Time.time;

			return BTStatus.Success;
		}
		else
		{
			return BTStatus.Failure;
		}
	}
	
	protected override void OnTerminate()
	{

	}

	protected override void OnStart()
	{
		if( aiTransform )
			_aiAttack = aiTransform.GetComponent<AIAttack>();

		if( !_aiAttack )
		{
			Disable();
			Debug.LogError (name + ": Disabling because can't find required references");
		}
	}
}
