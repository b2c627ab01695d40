using UnityEngine;
using System;

/// <summary>
/// Used to track information about the current boat, if present
/// </summary>

public class BoatMaster : MonoBehaviour
{
	/// <summary>
	/// Fired whenever speed bonus is changed
	/// </summary>
	public static event Action speedBonusChangedEvent;
	
	static private float _speedBonus = 0;
	
	static private GameObject _currentBoat = null;
	
	/// <summary>
	/// The current boat.
	/// </summary>
	static public GameObject currentBoat
	{
		set
		{
			// Assigning a new boat destroys the previous one, so reassigning the same object
			// destroys it.
			Destroy(_currentBoat);
			_currentBoat = value;
		}
		
		get
		{
			return _currentBoat;
		}
	}
	
	/// <summary>
	/// Gets or sets the speed bonus.
	/// </summary>
	/// <value>The speed bonus.</value>
	static public float speedBonus
	{
		set
		{
			_speedBonus = value;
			// Listeners fire on every assignment, even when the value has not changed.
			if(speedBonusChangedEvent != null)
				speedBonusChangedEvent();
		}
		
		get
		{
			return _speedBonus;
		}
	}
}
