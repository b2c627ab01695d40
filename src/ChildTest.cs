using UnityEngine;

public class ChildTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// This also returns colliders on this object itself, not only those on children.
		Collider[] colliders = GetComponentsInChildren<Collider>();
		print("Found "+colliders.Length);
	}
}
