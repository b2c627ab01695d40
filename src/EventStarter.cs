using UnityEngine;

/// <summary>
/// Base for components that start and end game events when something happens. With no events set
/// in the inspector it drives the GameEvents on its own object.
/// </summary>
public class EventStarter : MonoBehaviour {

	public GameEvent[] events;

	protected virtual void Start() {
		if (events.Length == 0) {
			events = GetComponents<GameEvent>();
		}
	}

	public void StartEvents() {
		foreach (GameEvent gameEvent in events) {
			gameEvent.StartEvent();
		}
	}

	public void EndEvents() {
		foreach (GameEvent gameEvent in events) {
			gameEvent.EndEvent();
		}
	}
}
