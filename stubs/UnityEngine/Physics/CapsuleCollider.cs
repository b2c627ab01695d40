// Stand-in for UnityEngine.CapsuleCollider: a capsule along one local axis; queries use its world axis-aligned bounds.
using System;

namespace UnityEngine
{
	public class CapsuleCollider : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		// 0 = X, 1 = Y, 2 = Z.
		public int direction { get; set; } = 1;

		internal override bool LocalBox(out Vector3 c, out Vector3 s)
		{
			c = center;
			float d = radius * 2f;
			s = new Vector3(d, d, d);
			s[Mathf.Clamp(direction, 0, 2)] = Math.Max(height, d);
			return true;
		}
	}
}
