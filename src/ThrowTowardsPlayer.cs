/*
 * Launches the rigidbody once at start, toward the player's position, at the given speed.
 */
using UnityEngine;

public class ThrowTowardsPlayer : MonoBehaviour {
    public float velocity;

	void Start () {
        Vector3 diff = Player.instance.transform.position - transform.position;

        rigidbody.velocity = diff.normalized * velocity;
	}
	
}
