/*
 * Adds minPerDayMod to the real minutes per game day while applied, and subtracts the same amount
 * on removal.
 */
using UnityEngine;

public class DayLengthEffect : Effect {
	
	
	public float minPerDayMod = 10.0f;
	
	protected override void OnApply()
	{
		TimeMaster.instance.realMinutesPerDay += minPerDayMod;

	}
	
	protected override void OnRemove()
	{
		TimeMaster.instance.realMinutesPerDay -= minPerDayMod;
	}
}
