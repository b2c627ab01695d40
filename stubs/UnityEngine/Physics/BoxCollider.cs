// Stand-in for UnityEngine.BoxCollider: a box (centre, size) in local space; queries use its world axis-aligned bounds.
namespace UnityEngine
{
	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;
		public Vector3 size { get; set; } = Vector3.one;

		internal override bool LocalBox(out Vector3 c, out Vector3 s) { c = center; s = size; return true; }
	}
}
