using UnityEngine;
using System;

/// <summary>
/// This class is a go-between for animations and the script it toggles on when it plays. 
/// </summary>
public class HandheldAnimationEventCatcher : MonoBehaviour {
	public event Action<bool> damagePeriodEvent;
	
	/// <summary>
	/// Also meant to be called by animation events; true marks the start of the damage window and
	/// false its end.
	/// </summary>
	public void BeginDamagePeriod() {
		if(damagePeriodEvent != null) {
			damagePeriodEvent(true);
		}
	}
	
	public void EndDamagePeriod() {
		if(damagePeriodEvent != null) {
			damagePeriodEvent(false);
		}
	}
}
