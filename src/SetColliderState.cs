/*
 * Sets the enabled state of a collider list. An empty list is replaced once by this object's own
 * colliders, which are kept for later calls.
 */
using UnityEngine;

public class SetColliderState : MonoBehaviour, IAction {

	public Collider[] colliders;
	public bool newState;

	public bool DoAction(object o) {

		if(colliders.Length < 1) {
			colliders = GetComponents<Collider>();
		}

		foreach(Collider col in colliders) {
			col.enabled = newState;
		}

		return true;
	}
}
