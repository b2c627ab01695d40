/*
 * On passing conditions, runs DoAction(null) on every IAction on this object.
 */
using UnityEngine;

public class ConditionalActions : Conditional 
{
	protected override void ConditionsMet()
	{
		var actions = gameObject.GetInterfaces<IAction>();
		foreach( var action in actions )
			action.DoAction( null );
	}
}
