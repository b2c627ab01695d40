/*
 * Stops the nearest ancestor behavior tree root when updated and reports success. It disables
 * itself if there is no root.
 */
using UnityEngine;
using BTree;

public class StopTreeLeaf : Behavior 
{
	BehaviorTreeRoot root;

	protected override BTStatus BehaviorUpdate ()
	{	
		root.Stop();
		return BTStatus.Success;
	}
	
	protected override void OnStart()
	{
		root = transform.GetComponentInAncestors<BehaviorTreeRoot>();

		if( !root )
		{
			Disable();
			Debug.LogError (name + ": Disabling because can't find required references");
		}
	}
}
