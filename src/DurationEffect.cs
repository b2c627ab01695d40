using UnityEngine;

/// <summary>
/// An effect that removes itself duration seconds after it is applied, and calls OnTick every
/// tickLength seconds while applied (every frame when tickLength is 0 or less). A duration of 0 or
/// less keeps the effect until something removes it, as equipment buffs are.
/// </summary>
public abstract class DurationEffect : Effect
{
	public float duration;
	public float tickLength = 1f;

	/// <summary>
	/// The seconds that the current tick covers. Over a whole timed run the ticks add up to
	/// duration, the last one taking whatever is left.
	/// </summary>
	protected float deltaTickTime;

	private float _applyTime;
	private float _lastTickTime;
	private int _tickCount;

	/// <summary>
	/// The clock starts here rather than in Start, since copies are applied before their first
	/// frame; it starts after the base Apply, so effect modifiers have already scaled the times.
	/// </summary>
	public override void Apply()
	{
		bool wasApplied = isApplied;

		base.Apply();

		if (!wasApplied && isApplied)
		{
			_applyTime = Time.time;
			_lastTickTime = _applyTime;
			_tickCount = 0;
		}
	}

	protected virtual void Update()
	{
		if (!isApplied)
		{
			return;
		}

		float now = Time.time;
		float endTime = _applyTime + duration;
		bool expired = duration > 0 && now >= endTime;
		if (expired)
		{
			now = endTime;
		}

		if (tickLength > 0)
		{
			// Tick times are counted from the apply time, so they do not drift with the frame rate.
			float nextTickTime = _applyTime + (_tickCount + 1) * tickLength;
			while (nextTickTime <= now)
			{
				Tick(nextTickTime);
				// A tick can end the effect, for example by killing the unit it sits on.
				if (!isApplied)
				{
					return;
				}
				nextTickTime = _applyTime + (_tickCount + 1) * tickLength;
			}
		}
		else if (now > _lastTickTime)
		{
			Tick(now);
			if (!isApplied)
			{
				return;
			}
		}

		if (expired)
		{
			// The part of the duration after the last whole tick; with 5 seconds and 2 second ticks,
			// ticks of 2, 2 and 1.
			if (endTime - _lastTickTime > 0.001f)
			{
				Tick(endTime);
			}

			if (isApplied)
			{
				Remove();
			}
		}
	}

	protected virtual void OnTick()
	{

	}

	private void Tick(float tickTime)
	{
		deltaTickTime = tickTime - _lastTickTime;
		_lastTickTime = tickTime;
		_tickCount++;
		OnTick();
	}
}
