// Stand-in for UnityEngine.RaycastHit: where a ray or sphere cast hit which collider.
namespace UnityEngine
{
	/// <summary>
	/// Unlike Unity's, it has no texture coordinates, barycentric coordinate or triangle index.
	/// </summary>
	public struct RaycastHit
	{
		Collider m_Collider;

		internal RaycastHit(Vector3 point, Vector3 normal, float distance, Collider collider)
		{
			this.point = point; this.normal = normal; this.distance = distance; m_Collider = collider;
		}

		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get { return m_Collider; } }
		public Transform transform { get { var rb = rigidbody; return rb != null ? rb.transform : m_Collider != null ? m_Collider.transform : null; } }
		public Rigidbody rigidbody { get { return m_Collider != null ? m_Collider.attachedRigidbody : null; } }
	}
}
