/*
 * Logs how many direct children this object's transform has, once at start.
 */
using UnityEngine;

public class ChildCountDebug : MonoBehaviour {

	void Start () {
	
		print("Children: " + transform.childCount);
	
	}
}
