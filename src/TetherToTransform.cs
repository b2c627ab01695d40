/*
 * Each physics step, pulls the rigidbody toward targetTransform once it is farther than the
 * allowed distance.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class TetherToTransform : MonoBehaviour {
	public Transform targetTransform;
	public float maxSqrDistance = 25*25;
	public float forcePerMeter = 1;

    [HideInInspector]
    public float difference;

    void FixedUpdate()
    {
        if (!targetTransform)
        {
            return;
        }

		Vector3 diff = targetTransform.position - transform.position;
		float sqrDistance = diff.sqrMagnitude;
        // Squared distances are compared: with maxSqrDistance 625 (25 m) and the target 30 m away,
        // difference is 900 minus 625, giving 275, so the pull is 275 times forcePerMeter.
        difference = sqrDistance - maxSqrDistance;
        if (difference > 0)
        {
            rigidbody.AddForce(diff.normalized * forcePerMeter * (difference));
        }
    }
}
