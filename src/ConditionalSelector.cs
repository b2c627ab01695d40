/*
 * Checks each Conditional on the immediate children in order and stops at the first that passes.
 * As an action it returns true whatever the selection gives.
 */
using UnityEngine;
using UnityEngine.Events;

public class ConditionalSelector : MonoBehaviour, IAction
{
	#region Child AI Management Functions
	public bool Select( object o )
	{
		var conditionals = transform.GetComponentsInImmediateChildren<Conditional>();

		foreach (Conditional c in conditionals)
		{
			if ( c.CheckConditions(o) )
			{
				return true;
			}
		}

		return false;
	}


	public bool Select()
	{
		return Select(null);
	}
		
	public bool DoAction(object o)
	{
		Select();
		return true;
	}
	#endregion
}
