/*
 * A scene event that starts and ends either by hand or by comparing the game clock against its
 * start and end times whenever CheckConditions runs. StartEvent and EndEvent act only on an
 * enabled event whose state actually changes, and they fire the subscribed actions before the
 * overridable hooks. Recurrence picks which part of the clock is compared, and the window may wrap
 * around.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GameEvent : MonoBehaviour {
	public enum enRecurrence {
		Once,
		hourly,
		daily,
		yearly,
	}

	public System.Action startAction;
	public System.Action endAction;

	public bool isActive;
	public string name = "NewEvent";
	public bool eventEnabled = true;
	public enRecurrence recurrence = enRecurrence.Once;

	public TimeObject startTime = new TimeObject();
	public TimeObject endTime = new TimeObject();
	
	public bool timeDependent = true;
	public int period = 1;

	public void StartEvent() {
		if (!eventEnabled)
			return;

		if (!isActive) {
			isActive = true;
			if (startAction != null) {
				startAction();
			}
			OnStartEvent();
		}
	}

	public void EndEvent() {
		if (!eventEnabled)
			return;
		if (isActive) {
			isActive = false;
			if (endAction != null) {
				endAction();
			}
			OnEndEvent();
		}
	}

	public void CheckConditions() {
		if (timeDependent) {

			TimeObject time = TimeMaster.GetTime();
			double tStart = 0;
			double tEnd = 0;
			double tNow = 0;

			switch (recurrence) {
			case enRecurrence.Once:
				tNow = time.primaryTime;
				tStart = startTime.primaryTime;
				tEnd = endTime.primaryTime;
				break;

			case enRecurrence.hourly:
				// Hourly compares only the seconds within the hour; for example, minute 15 and
				// second 0 give 900.
				tNow = time.getSecond() + time.getMinute()*60;
				tStart = startTime.getSecond() + startTime.getMinute()*60;
				tEnd = endTime.getSecond() + endTime.getMinute()*60;
				break;
				
			case enRecurrence.daily:
				tNow = time.getSecond() + time.getMinute()*60 + time.getHour()*60*60;
				tStart = startTime.getSecond() + startTime.getMinute()*60 + startTime.getHour()*60*60;
				tEnd = endTime.getSecond() + endTime.getMinute()*60 + endTime.getHour()*60*60;
				break;
				
			case enRecurrence.yearly:
				// Yearly subtracts whole years of yearLength days in seconds, leaving the time
				// elapsed within the current year.
				tNow = time.primaryTime - time.getYear()*60L*60*24*TimeMaster.yearLength;
				tStart = startTime.primaryTime - startTime.getYear()*60L*60*24*TimeMaster.yearLength;
				tEnd = endTime.primaryTime - endTime.getYear()*60L*60*24*TimeMaster.yearLength;
				break;
				
			default:
				break;
			}
			
			if (!isActive) {
				// A start at or after the end is a wrapping window: daily 22:00 to 02:00 is active
				// from 22:00 or before 02:00, and equal times keep it always active.
				if (tStart >= tEnd) {
					if (tNow >= tStart || tNow < tEnd) {
						StartEvent();
					}
				} else {
					if (tNow >= tStart && tNow < tEnd) {
						StartEvent();
					}
				}
			}
			else {
				// Ending tests the complement of the start window, so an active event ends only
				// once the clock leaves that window.
				if (tStart >= tEnd) {
					if (tNow >= tEnd && tNow < tStart) {
						EndEvent();
					}
				} else {
					if (tNow < tStart || tNow >= tEnd) {
						EndEvent();
					}
				}
			}
		}

		OnCheckConditions();
	}

	public bool IsEventActive() {
		return isActive;
	}

	//to be overriden
	public virtual void OnStartEvent() {}
	public virtual void OnEndEvent() {}
	public virtual void OnCheckConditions() {}
	
	// Register this event
	protected virtual void Awake () {
		EventMaster.instance.register(this);
	}
	
	protected virtual void Start () {
	}

	void OnDestroy() {
		EventMaster.instance.unregister(this);
	}

	IEnumerator InitEvent() {
		while (!EventMaster.isInitialized) {
			yield return null;
		}
		EventMaster.instance.register(this);
	}
}
