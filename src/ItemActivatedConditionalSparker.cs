/*
 * Re-checks the conditional when OnActivateItem is called or sent as a message.
 */
using UnityEngine;

public class ItemActivatedConditionalSparker : ConditionalSparker 
{
	public void OnActivateItem()
	{
		SparkConditional();
	}
}
