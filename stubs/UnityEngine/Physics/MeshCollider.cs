// Stand-in for UnityEngine.MeshCollider: counts as the world axis-aligned bounds of its mesh (the MeshFilter's mesh when none is set).
namespace UnityEngine
{
	public class MeshCollider : Collider
	{
		public Mesh sharedMesh { get; set; }
		public bool convex { get; set; }

		internal override bool LocalBox(out Vector3 c, out Vector3 s)
		{
			c = s = Vector3.zero;
			Mesh mesh = sharedMesh;
			if(mesh == null) { var mf = GetComponent<MeshFilter>(); if(mf != null) mesh = mf.sharedMesh; }
			Vector3[] v = mesh != null ? mesh.vertices : null;
			if(v == null || v.Length == 0) return false;
			Vector3 lo = v[0], hi = v[0];
			foreach(var p in v) { lo = Vector3.Min(lo, p); hi = Vector3.Max(hi, p); }
			c = (lo + hi) * 0.5f; s = hi - lo;
			return true;
		}
	}
}
