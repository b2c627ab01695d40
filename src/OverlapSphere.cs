using UnityEngine;
using System.Linq;

/// <summary>
/// A sphere of radius around this transform, used to ask what lies inside it, for example whether
/// a placed object would overlap something.
/// </summary>
public class OverlapSphere : MonoBehaviour
{
	public float radius = 1f;

	/// <summary>
	/// Every layer counts, except the colliders of the object this sphere belongs to.
	/// </summary>
	public Collider[] GetCollidersInSphere()
	{
		return Physics.OverlapSphere(transform.position, radius).Where(c => c.transform.root != transform.root).ToArray();
	}
}
