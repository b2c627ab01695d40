using UnityEngine;
using System;

/// <summary>
/// Spends and regenerates a unit's CombatStamina. After any use, regen waits
/// CombatStaminaRecoveryDuration seconds, and after stamina runs out it waits
/// CombatStaminaExhaustionDuration; then it climbs at CombatStaminaRegenRate per second up to
/// MaxCombatStamina.
/// </summary>
[RequireComponent(typeof(UnitStats))]
public class CombatStaminaController : MonoBehaviour
{
	public event Action staminaUsedEvent;

	protected UnitStats _unitStats;

	/// <summary>
	/// The stamina regained per second this frame; 0 while full, waiting or blocked.
	/// </summary>
	protected float _staminaRegenSpeed;

	private float _regenStartTime;
	private bool _regenBlocked;

	/// <summary>
	/// All or nothing: with too little stamina nothing is spent and false is returned.
	/// </summary>
	public bool UseStamina(float amount)
	{
		if (!HaveEnoughStamina(amount))
		{
			return false;
		}

		_unitStats.ModifyStat(UnitStat.CombatStamina, -amount);
		OnStaminaUsed();

		return true;
	}

	public bool HaveEnoughStamina(float amount)
	{
		return _unitStats.GetStat(UnitStat.CombatStamina) >= amount;
	}

	/// <summary>
	/// Spends as much as there is; the stat's validator stops it at 0 and raises the zero event.
	/// </summary>
	public void UsePartialStamina(float amount)
	{
		_unitStats.ModifyStat(UnitStat.CombatStamina, -amount);
		OnStaminaUsed();
	}

	/// <summary>
	/// Stops regen for the current frame; call it every frame to hold regen off.
	/// </summary>
	public void BlockRegen()
	{
		_regenBlocked = true;
	}

	protected virtual void Awake()
	{
		_unitStats = GetComponent<UnitStats>();
		_unitStats.zeroCombatStaminaEvent += OnZeroCombatStamina;
	}

	protected virtual void OnDestroy()
	{
		if (_unitStats)
		{
			_unitStats.zeroCombatStaminaEvent -= OnZeroCombatStamina;
		}
	}

	protected virtual void Update()
	{
		float stamina = _unitStats.GetStat(UnitStat.CombatStamina);
		float maxStamina = _unitStats.GetStat(UnitStat.MaxCombatStamina);

		if (_regenBlocked || Time.time < _regenStartTime || stamina >= maxStamina)
		{
			_staminaRegenSpeed = 0f;
		}
		else
		{
			// A rate cut below zero stops regen rather than draining stamina.
			_staminaRegenSpeed = Mathf.Max(0f, _unitStats.GetStat(UnitStat.CombatStaminaRegenRate));
			if (_staminaRegenSpeed > 0f)
			{
				// The validator caps the result at MaxCombatStamina.
				_unitStats.ModifyStat(UnitStat.CombatStamina, _staminaRegenSpeed * Time.deltaTime);
			}
		}

		_regenBlocked = false;
	}

	private void OnStaminaUsed()
	{
		DelayRegen(_unitStats.GetStat(UnitStat.CombatStaminaRecoveryDuration));

		if (staminaUsedEvent != null)
		{
			staminaUsedEvent();
		}
	}

	private void OnZeroCombatStamina()
	{
		DelayRegen(_unitStats.GetStat(UnitStat.CombatStaminaExhaustionDuration));
	}

	/// <summary>
	/// Only ever pushes the start later, so a short recovery after a use does not cut an
	/// exhaustion wait short.
	/// </summary>
	private void DelayRegen(float seconds)
	{
		_regenStartTime = Mathf.Max(_regenStartTime, Time.time + seconds);
	}
}
