/*
 * A game event that prints its name to the log when it starts.
 */
using UnityEngine;

public class LogMessageEvent : GameEvent {

	public override void OnStartEvent() {
		print("EVENT: " + name + " Started");
	}
}
