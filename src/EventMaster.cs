/*
 * Keeps the scene's game events in a list held by a static instance set in Awake. Events register
 * themselves, GetEvent finds one by name, and each LateUpdate has every registered event check its
 * conditions.
 */
using UnityEngine;
using System.Collections.Generic;

public class EventMaster : MonoBehaviour {

	public List<GameEvent> eventList;

	private static bool _isInitialized;
	
	public static EventMaster instance = null;

	public void register ( GameEvent gEvent) {
		eventList.Add(gEvent);
	}

	public void unregister (GameEvent gEvent) {
		eventList.Remove(gEvent);
	}

	public static GameEvent GetEvent(string name) {
		// The first name match wins, and null is returned when no event has that name.
		for (int i=0; i<instance.eventList.Count; i++) {
			if (instance.eventList[i].name == name) {
				return instance.eventList[i];
			}
		}
		return null;
	}

	void Awake () {
		instance = this;
		eventList = new List<GameEvent>();
		_isInitialized = true;
	}

	void LateUpdate () {

		for (int i=0; i<eventList.Count; i++) {
			eventList[i].CheckConditions();
		}
	}

	public static bool isInitialized {
		get {
			return _isInitialized;
		}
	}
}
