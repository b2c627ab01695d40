/*
 * Re-checks the conditional when the health of the nearest ancestor UnitStats drops. It registers
 * with the health observer in OnEnable and removes itself on disable and destroy.
 */
using UnityEngine;

public class DamageTakenConditionalSparker : ConditionalSparker 
{
	float _lastHealth;
	public UnitStats _unitStats;

	/// <summary>
	/// The health is watched from OnEnable; Start finds the conditional to spark.
	/// </summary>
	protected override void Start ()
	{
		base.Start();
	}

	void OnEnable ()
	{
		_unitStats = transform.GetComponentInAncestors<UnitStats>();

		if(_unitStats)
		{
			_lastHealth = _unitStats.GetStat( UnitStat.Health );
			_unitStats.GetOnChangeObserver( UnitStat.Health ).Register( OnHealthChange );
		}	
	}

	void OnDisable ()
	{
		if( _unitStats )
			_unitStats.GetOnChangeObserver( UnitStat.Health ).Unregister( OnHealthChange );
	}

	void OnHealthChange( float val )
	{
		// Compares against the health captured in OnEnable. For example, enabled at 100, a change
		// to 90 sparks even after an earlier drop to 80.
		if( val < _lastHealth )
			SparkConditional();
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();

		if( _unitStats )
			_unitStats.GetOnChangeObserver( UnitStat.Health ).Unregister( OnHealthChange );
	}
}
