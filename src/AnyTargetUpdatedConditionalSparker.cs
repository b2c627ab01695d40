/*
 * Re-checks the attached conditional whenever any AI target updates, and leaves that static event
 * on destroy.
 */
using UnityEngine;

public class AnyTargetUpdatedConditionalSparker : ConditionalSparker 
{
	protected override void Start()
	{
		base.Start();
		
		AITarget.anyTargetUpdated += SparkConditional;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		AITarget.anyTargetUpdated -= SparkConditional;
	}
}
