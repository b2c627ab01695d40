using UnityEngine;
using System;
using System.Collections.Generic;

public class UnitStats : MonoBehaviour
{
	/// <summary>
	/// Called when stamina type value is decreased to zero or below.
	/// </summary>
	public event Action zeroCombatStaminaEvent;
	
	/// <summary>
	/// Called when health is lowered.
	/// </summary>
	public event Action healthLowered;
	
	/// <summary>
	/// The initial stats.
	/// </summary>
	public UnitStatValue[] initialStats = new UnitStatValue[]
	{
		new UnitStatValue(UnitStat.MaxHealth, 1),
		new UnitStatValue(UnitStat.Health, 1),
	};
	
	/// <summary>
	/// Called when health value is set to zero or below.
	/// </summary>
	public Observer onHealthEqualsZero = new Observer();
	
	/// <summary>
	/// Called when stamina value is modified.
	/// Happens after unit stat has been set in all cases.
	/// </summary>
	public Observer onStaminaChange = new Observer();
	
	/// <summary>
	/// Called when special stamina value is modified.
	/// Happens after unit stat has been set in all cases.
	/// Effects onStaminaChange as well
	/// </summary>
	public Observer onSpecialStaminaChange = new Observer();
	
	/// <summary>
	/// The _stats.
	/// </summary>
	private Dictionary<UnitStat, float> _stats = new Dictionary<UnitStat, float>();
	
	/// <summary>
	/// Each validator maps a value being set to the value actually stored, and it can also raise
	/// events on the way.
	/// </summary>
	private Dictionary<UnitStat, Func<float,float>> _statValidators = new Dictionary<UnitStat, Func<float, float>>();
	
	/// <summary>
	/// Dictionary linking specific UnitStats to Observers.
	/// When a stat's value is changed, the attached observer is notified
	/// </summary>
	private Dictionary<UnitStat, Observer<float>> _changeObservers = new Dictionary<UnitStat, Observer<float>>();
	
	/// <summary>
	/// Sets a stat by enum.
	/// </summary>
	/// <param name="Stat">Enum Stat designator.</param>
	/// <param name="val">Value to be set.</param>
	public void SetStat(UnitStat stat, float val)
	{
		// Handle custom setter code
		if(_statValidators.ContainsKey(stat))
		{
			// When validators are combined, a multicast Func returns only the last delegate's
			// result.
			val = _statValidators[stat](val);
		}
		
		// Set the value
		_stats[stat] = val;
		
		// Perform response actions
		if(_changeObservers.ContainsKey(stat))
		{
			// Observers get the validated value, not the requested one.
			_changeObservers[stat].Notify(val);
		}
	}
	
	/// <summary>
	/// Sets the stat without invoking the value validator.
	/// </summary>
	/// <param name="stat">Stat.</param>
	/// <param name="val">Found.</param>
	public void SetStatWithoutValidation(UnitStat stat, float val)
	{
		// This skips clamping and events alike, and change observers are not notified either.
		_stats[stat] = val;
	}
	
	/// <summary>
	/// Modifies the stat by raw float with this stat's type.
	/// </summary>
	/// <param name="stat">Enumerated stat identifier.</param>
	/// <param name="val">Reference value to be used.</param>
	public void ModifyStat(UnitStat stat, float val)
	{
		// Get the original stat value
		float original = GetStat(stat);
		
		// Adjust the value
		val += original;
		
		//Save the adjusted stat
		SetStat(stat, val);
	}
	
	/// <summary>
	/// Modifies a base stat by a unitstatvalue.
	/// </summary>
	/// <param name="statVal">Stat designator.</param>
	public void ModifyStat(UnitStatValue statVal)
	{
		ModifyStat(statVal.stat, statVal.value);
	}
	
	/// <summary>
	/// Modifies a stat by a unitstatvalue and a scalar.
	/// </summary>
	/// <param name="statVal">Stat designator.</param>
	/// <param name="scalar">Scalar.</param>
	public void ModifyStat(UnitStatValue statVal, float scalar)
	{
		ModifyStat(statVal.stat, statVal.value*scalar);
	}
	
	/// <summary>
	/// Gets the value of the specified stat.
	/// </summary>
	/// <returns>The stat.</returns>
	/// <param name="stat">Stat.</param>
	public float GetStat(UnitStat stat)
	{
		if(_stats.ContainsKey(stat))
		{
			// A stat that was never set reads as 0, so armour and resist stats that are left out
			// have no effect.
			return _stats[stat];
		}
		
		// Return 0 if none found
		return 0;
	}
	
	/// <summary>
	/// Sets a custom validator, replacing any assigned one.
	/// </summary>
	/// <param name="validator">Validator.</param>
	public void SetValidator(UnitStat stat, Func<float,float> validator)
	{
		// If null, remove instance
		if(validator == null)
		{
			_statValidators.Remove(stat);
		}
		// Overwrite any assigned
		else
		{
			_statValidators[stat] = validator;
		}
	}
	
	/// <summary>
	/// Adds the validator.
	/// </summary>
	/// <param name="stat">Stat.</param>
	/// <param name="validator">Validator.</param>
	public void AddValidator(UnitStat stat, Func<float,float> validator)
	{
		// Delegate combination means all the validators run, but only the last one's return value
		// is stored.
		_statValidators[stat] = GetValidator(stat) + validator;
	}
	
	
	/// <summary>
	/// Removes the validator.
	/// </summary>
	/// <param name="stat">Stat.</param>
	/// <param name="validator">Validator.</param>
	public void RemoveValidator(UnitStat stat, Func<float,float> validator)
	{
		// Removing the last validator leaves null, and SetValidator then takes the entry out.
		SetValidator(stat, GetValidator(stat) - validator);
	}
	
	/// <summary>
	/// Gets the validator.
	/// </summary>
	/// <returns>The validator.</returns>
	/// <param name="stat">Stat.</param>
	public Func<float,float> GetValidator(UnitStat stat)
	{
		if(_statValidators.ContainsKey(stat))
			return _statValidators[stat];
		return null;
	}
	
	/// <summary>
	/// Returns the observer list of a stat.
	/// If observer list doesn't exist, creates one.
	/// </summary>
	/// <param name="stat">Stat.</param>
	public Observer<float> GetOnChangeObserver(UnitStat stat)
	{
		// If no observer is present, instantiate one
		if(!_changeObservers.ContainsKey(stat))
		{
			_changeObservers[stat] = new Observer<float>();
		}
		
		return _changeObservers[stat];
	}
	
	
	#region Property Modifiers
	public float totalStamina
	{
		get
		{
			// Combat stamina is left out of this total.
			return GetStat(UnitStat.Food) + GetStat(UnitStat.SpecialStamina);
		}
	}
	
	public bool hasStamina
	{
		get
		{
			if(totalStamina > 0)
				return true;
			
			return false;
		}
	}
	#endregion
	
	#region Monobehaviour callbacks
	/// <summary>
	/// Main creation method on script launch.
	/// </summary>
	void Awake()
	{
		// Validators are installed before the initial stats are set, so those stats are clamped as
		// well.
		SetValidator(UnitStat.Health, (float x) => {
			// Clamp to max health
			float max = GetStat(UnitStat.MaxHealth);
			float original = GetStat(UnitStat.Health);
			if(x > max)
				x = max;
			
			// If reduced to zero, notify and change health value
			if(x <= 0)
			{
				x=0;
				// onHealthEqualsZero fires only when health crosses from positive to zero, never
				// on repeated zero sets.
				if(original > 0)
					onHealthEqualsZero.Notify();
				
			}
			
			// If lowered, call event callback
			if(x < original && healthLowered != null)
			{
				healthLowered();
			}
			
			return x;
		});
		

		
		SetValidator(UnitStat.MaxHealth, (float x) => {
			// Make sure max health does not go below zero
			if(x < 0)
			{
				x = 0;
			}
			
			// Pass health clamping duty
			float health = GetStat(UnitStat.Health);
			// A lower max pulls current health down with it silently, without firing the
			// zero-health event.
			SetStatWithoutValidation(UnitStat.Health, Mathf.Min(x, health));
			
			return x;
		});
		
		SetValidator(UnitStat.Food, (float x) => {
			// Call notifier
			onStaminaChange.Notify();
			
			// Return value
			return x;
		});
		SetValidator(UnitStat.SpecialStamina, (float x) => {
			// Call notifier
			onStaminaChange.Notify();
			onSpecialStaminaChange.Notify();
			
			// Return value
			return x;
		});
		
		SetValidator(UnitStat.CombatStamina, (float x) => {
			
			// Check max combat cap
			float max = GetStat(UnitStat.MaxCombatStamina);
			float original = GetStat(UnitStat.CombatStamina);
			if(x > max)
				x = max;
			
			// If reduced to zero, notify and change combat stamina value
			if(x <= 0)
			{
				x=0;
				// Limit event calling to first time being called (from positive)
				if(original > 0 && zeroCombatStaminaEvent != null)
					zeroCombatStaminaEvent();
			}
			
			// Not counted to total stamina measurement, no need to notify
			return x;
		});
		
		SetValidator(UnitStat.MaxCombatStamina, (float x) => {
			
			if(x < 0)
			{
				// A negative max becomes 1 rather than 0.
				x = 1;
			}
			
			// Pass stamina clamping duty
			float stamina = GetStat(UnitStat.CombatStamina);
			SetStatWithoutValidation(UnitStat.CombatStamina, Mathf.Min(x, stamina));
			
			return x;

		});
		
		// Set initial stats from inspector
		foreach(UnitStatValue unitStatVal in initialStats)
		{
			// Array order matters: MaxHealth has to come before Health, or Health gets clamped
			// against a max of 0.
			SetStat(unitStatVal.stat, unitStatVal.value);
		}
		
		// If no crit multiplier is set, set it to 2x
		if(GetStat(UnitStat.CritMultiplier) == 0)
		{
			// A crit multiplier of 0 reads as unset and is raised to 2; it can never be stored as
			// 0.
			SetStat(UnitStat.CritMultiplier, 2);
		}
	}
	#endregion
}
