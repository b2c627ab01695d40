/*
 * Stops the AI's nav unit on each update and succeeds. In OnStart it disables itself if no nav
 * unit is found.
 */
using UnityEngine;
using BTree;

public class StopMovementLeaf : Behavior
{
	NavUnit navUnit;

	protected override BTStatus BehaviorUpdate ()
	{	
		navUnit.Stop();
		return BTStatus.Success;
	}

	protected override void OnStart()
	{
		if( aiTransform )
			navUnit = aiTransform.GetComponent<NavUnit>();

		if( !navUnit )
		{
			Disable();
			Debug.LogError (name + ": Disabling because can't find required references");
		}
	}
}
