/*
 * Evaluates its conditions when OnInteract is called or sent as a message.
 */
using UnityEngine;

public class InteractionConditional : Conditional 
{
	public void OnInteract()
	{
		CheckConditions();
	}
}
