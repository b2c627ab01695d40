/*
 * Re-checks the conditional when the player's grid location changes. On destroy it unsubscribes
 * only if the placement instance still exists.
 */
using UnityEngine;

public class ChangedGridLocConditionalSparker : ConditionalSparker 
{
	protected override void Start()
	{
		base.Start();

		IslandPlacement.instance.playerGridLocChangedEvent += SparkConditional;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();

		if( IslandPlacement.instance )
			IslandPlacement.instance.playerGridLocChangedEvent -= SparkConditional;
	}
}
