using UnityEngine;

public class ThrowTowardsPlayer : MonoBehaviour {
    public float velocity;

	void Start () {
        Vector3 p = Player.instance.transform.position;
        Vector3 diff = p - transform.position;

        // Aimed at the player's position only once, at start.
        rigidbody.velocity = diff.normalized * velocity;
	}
	
}
