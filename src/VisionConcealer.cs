/*
 * Adds its concealment to any AIVisible that enters the trigger and takes it away on exit, so
 * overlapping concealers stack.
 */
using UnityEngine;

public class VisionConcealer : MonoBehaviour {
	public float concealment = .5f;


	void OnTriggerEnter(Collider other) {
		AIVisible visible = other.GetComponent<AIVisible>();
		if(visible == null) {
			return;
		}
		visible.concealment += concealment;
	}

	void OnTriggerExit(Collider other) {
		AIVisible visible = other.GetComponent<AIVisible>();
		if(visible == null) {
			return;
		}
		visible.concealment -= concealment;
	}
}
