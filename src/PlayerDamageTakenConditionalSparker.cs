using UnityEngine;

/// <summary>
/// Sparks on player health loss, or on every health change when sparkOnHealthGain is set.
/// </summary>
public class PlayerDamageTakenConditionalSparker : ConditionalSparker 
{
	public bool sparkOnHealthGain = false;
	float _lastHealth;
	UnitStats _unitStats;

	void OnEnable ()
	{
		_unitStats = Player.unitStats;

		if(_unitStats)
		{
			_lastHealth = _unitStats.GetStat( UnitStat.Health );
			_unitStats.GetOnChangeObserver( UnitStat.Health ).Register( OnHealthChange );
		}
	}

	void OnDisable ()
	{
		if(_unitStats)
		{
			_unitStats.GetOnChangeObserver( UnitStat.Health ).Unregister( OnHealthChange );
		}
	}

	void OnHealthChange( float val )
	{
		if( sparkOnHealthGain )
		{
			SparkConditional();
		}
		else if( val < _lastHealth )
		{
			SparkConditional();
		}
		// Updated on every change, so a drop after healing is compared with the healed value.
		_lastHealth = val;
	}
}
