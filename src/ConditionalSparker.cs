/*
 * Base for event-driven triggers. Subclasses subscribe to an event and call SparkConditional,
 * which re-evaluates this object's Conditional while the sparker is enabled.
 */
using UnityEngine;


[RequireComponent( typeof(Conditional) )]
public class ConditionalSparker : MonoBehaviour 
{
	Conditional _conditional;

	#region Conditional AI Sparking Management Functions
	public void SparkConditional()
	{
		if (enabled && _conditional != null)
		{
			_conditional.CheckConditions();
		}
	}

	public void SparkConditional(object o)
	{
		if (enabled && _conditional != null)
		{
			_conditional.CheckConditions(o);
		}
	}
	#endregion
	
	#region Monobehaviour functions
	protected virtual void Start() 
	{
		// Until Start runs, the cached conditional is null and sparks are ignored.
		_conditional = GetComponent<Conditional>();
	}
	protected virtual void OnDestroy() {}
	#endregion
}
