/*
 * Evaluates Condition components, by default those on this object, after an overridable internal
 * check. On success it runs the ConditionsMet hook and then raises conditionsMetEvent. At the
 * first failing Condition it runs ConditionsNotMet. Subclasses react through these hooks.
 */
using UnityEngine;
using UnityEngine.Events;

public class Conditional : MonoBehaviour
{
	#region Child AI Management Functions
	/// <summary>
	/// A failed internal check returns false without calling ConditionsNotMet. An empty or absent
	/// Condition list counts as met.
	/// </summary>
	public bool CheckConditions( object o )
	{
		// If the conditions are not met, then consider the whole conditional node not met.
		if( !CheckInternalConditions(o) ) return false;
			
		if( conditions != null )
		{
			foreach (Condition c in conditions)
			{
				if ( !c.CheckCondition(o) )
				{
					ConditionsNotMet();
					return false;
				}
			}
		}

		ConditionsMet();

		if (conditionsMetEvent != null)
			conditionsMetEvent();

		return true;
	}

	public bool CheckConditions()
	{
		return CheckConditions(null);
	}

	public bool CheckConditions( object o, Transform conditionsTransform )
	{
		var savedTransform = this.conditionsTransform;
		var savedConditions = _conditions;
		this.conditionsTransform = conditionsTransform;
		// Clearing the cache makes the conditions getter read the given transform's Condition
		// components. Both values are restored afterward, so later calls use the original set.
		_conditions = null;

		var result = CheckConditions( o );

		this.conditionsTransform = savedTransform;
		_conditions = savedConditions;

		return result;
	}

	public Transform conditionsTransform;

	public event System.Action conditionsMetEvent;
	#endregion

	#region Conditional Callbacks.
	protected virtual void Awake()
	{
		// Uses this object as the condition source when none is assigned.
		if( !conditionsTransform )
			conditionsTransform = transform;
	}


	protected virtual void Start() {}
	protected virtual void OnDestroy() {}

	protected virtual bool CheckInternalConditions( object o )
	{
		return true;
	}

	protected virtual void ConditionsMet()
	{

	} 

	protected virtual void ConditionsNotMet()
	{
	}
	#endregion

	Condition[] _conditions;
	Condition[] conditions
	{
		get
		{
			// Reads the components once and caches them, so Condition components added after the
			// first read are not seen.
			if( _conditions == null && conditionsTransform )
				_conditions = conditionsTransform.GetComponents<Condition>();

			return _conditions; 
		} 

		set
		{
			_conditions = value;
		}
	}
}
