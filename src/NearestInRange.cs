/*
 * A MonoBehaviour whose Start and Update are empty; it does nothing.
 */
using UnityEngine;

public class NearestInRange : MonoBehaviour {

	void Start() {}
	
	void Update() {}
}
