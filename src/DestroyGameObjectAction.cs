/*
 * Destroys the assigned target, or its own GameObject when no target is set, and returns true
 * either way.
 */
using UnityEngine;

public class DestroyGameObjectAction : MonoBehaviour, IAction {
	public GameObject targetGameObject;

	public bool DoAction(object o) {
		if(targetGameObject) {
			Destroy(targetGameObject);
			return true;
		}
		else {
			Destroy(gameObject);
			return true;
		}
	}
	
}
