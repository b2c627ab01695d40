/*
 * Records the AI's virtual position in OnStart as a fixed home point, and each update succeeds.
 */
using UnityEngine;
using BTree;

public class HomePositionLeaf : GetPositionLeaf 
{
	#region Monobehaviour Methods
	protected override void OnStart ()
	{
		base.OnStart();

		virtualPosition = transform.GetVirtualPosition();
	}

	protected override BTStatus BehaviorUpdate ()
	{
		// Does nothing, home's shouldn't change.
		return BTStatus.Success;
	}
	#endregion
}
