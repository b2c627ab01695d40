using UnityEngine;

public class XZLock : MonoBehaviour {

	public Transform target;

	void Start () {
	
	}
	
	void FixedUpdate () {
        // Each physics step copies the target's x and z while keeping this object's own height.
        transform.position = new Vector3(target.position.x, transform.position.y, target.position.z);
	}
}
