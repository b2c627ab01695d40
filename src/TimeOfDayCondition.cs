using UnityEngine;

/// <summary>
/// Passes when the clock's fractional hour lies in [startTime, endTime), for example 6:30:00 gives
/// 6.5.
/// </summary>
public class TimeOfDayCondition : Condition {
	public float startTime;
	public float endTime;

	public override bool OnCheckCondition(object o)
	{
		float hour = TimeMaster.GetTime().getHour() + (TimeMaster.GetTime().getMinute() / 60.0f) + (TimeMaster.GetTime().getSecond() / 3600.0f);
		// A start after the end wraps past midnight: from 22 to 4, hours 23.5 and 2 pass but 10
		// fails.
		if(startTime > endTime) {
			if((hour >= startTime && hour >= endTime) || (hour <= startTime && hour < endTime)) {
				return true;
			} else{
				return false;
			}
		} else if(hour >= startTime && hour < endTime) {
			return true;
		} else {
			return false;
		}
	}
}
