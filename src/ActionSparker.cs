/*
 * When the inherited conditions pass, calls DoAction(null) on each IAction found on this
 * GameObject.
 */
using UnityEngine;

public class ActionSparker : Conditional
{
	public virtual void SparkAction()
	{
		if(CheckConditions())
		{
			IAction[] actions = gameObject.GetInterfaces<IAction>();
			
			foreach(IAction action in actions)
			{
				action.DoAction(null);
			}
		}
	}

}
