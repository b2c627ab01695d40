using UnityEngine;

/// <summary>
/// A sphere of radius around this transform, used to ask what lies inside it, for example whether
/// a placed object would overlap something.
/// </summary>
public class OverlapSphere : MonoBehaviour
{
	public float radius = 1f;

	/// <summary>
	/// Uses the default raycast layers, so colliders on the Ignore Raycast layer are left out.
	/// </summary>
	public Collider[] GetCollidersInSphere()
	{
		return Physics.OverlapSphere(transform.position, radius);
	}
}
