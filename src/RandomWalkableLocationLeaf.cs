/*
 * Position leaf that picks a new random walkable grid location each time position is read. With a
 * negative radius it picks anywhere on the grid; otherwise it picks within radius of this object's
 * virtual position. Without a built grid it returns Vector3.zero.
 */
using UnityEngine;
using BTree;

public class RandomWalkableLocationLeaf : GetPositionLeaf 
{
	public float radius = -1f;

	NavUnit navUnit;
	NavGrid navGrid;

	protected override BTStatus BehaviorUpdate ()
	{
		return BTStatus.Success;
	}

	protected override void OnStart()
	{
		if( aiTransform )
			navUnit = aiTransform.GetComponent<NavUnit>();

		if( !navUnit )
		{
			Disable ();
			Debug.LogError (name + ": Disabling because can't find required references");
		}
	}

	public override Vector3 position
	{
		get
		{
			if( navUnit )
			{
				var grid = navUnit.navGrid;

				if( grid != null && grid.isGridBuilt )
				{
					if( radius < 0f )
						return grid.GetRandomWalkableLocation();
					else
						return grid.GetRandomWalkableLocation( transform.GetVirtualPosition(), radius );

				}
			}

			return Vector3.zero;
		}
	}
}
