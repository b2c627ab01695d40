/*
 * Pushes the rigidbody forward every physics step with a force of force times a scalar between 0
 * and 1.
 */
using UnityEngine;

public class AddForceTest : MonoBehaviour {

	[Range(0f, 1f)]
	public float scalar;
	
	public float force = 100f;
	
	void FixedUpdate () {
		
	    rigidbody.AddForce(transform.forward * force * scalar);
		
	}
	
}
