// Stand-in for UnityEngine.Collision and ContactPoint: plain data for the collision messages that game code or the host sends.
namespace UnityEngine
{
	public class Collision
	{
		public Collision() { }
		public Collision(Collider collider, Vector3 relativeVelocity, params ContactPoint[] contacts)
		{
			this.collider = collider; this.relativeVelocity = relativeVelocity; this.contacts = contacts ?? new ContactPoint[0];
		}

		// The collider that was hit, the relative velocity of the two objects and the contact points.
		public Collider collider { get; set; }
		public Vector3 relativeVelocity { get; set; }
		public ContactPoint[] contacts { get; set; } = new ContactPoint[0];
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
		public Transform transform { get { var rb = rigidbody; return rb != null ? rb.transform : collider != null ? collider.transform : null; } }
		public GameObject gameObject { get { var t = transform; return t != null ? t.gameObject : null; } }
	}

	public struct ContactPoint
	{
		public ContactPoint(Vector3 point, Vector3 normal, Collider thisCollider, Collider otherCollider)
		{
			this.point = point; this.normal = normal; this.thisCollider = thisCollider; this.otherCollider = otherCollider;
		}

		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public Collider thisCollider { get; set; }
		public Collider otherCollider { get; set; }
	}
}
