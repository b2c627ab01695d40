// Stand-in for UnityEngine.SphereCollider: a true sphere around the transformed centre, its radius scaled by the largest scale component.
using System;

namespace UnityEngine
{
	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;
		public float radius { get; set; } = 0.5f;

		internal Vector3 worldCenter { get { return transform.TransformPoint(center); } }
		internal float worldRadius
		{
			get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }
		}

		internal override bool WorldBox(out Bounds b)
		{
			float r = worldRadius;
			b = new Bounds(worldCenter, new Vector3(r, r, r) * 2f);
			return true;
		}

		internal override bool Cast(Ray ray, float radius, float maxDistance, out RaycastHit hit)
		{
			hit = new RaycastHit();
			Vector3 c = worldCenter, d = ray.direction;
			float own = worldRadius, r = own + radius;
			Vector3 m = ray.origin - c;
			float cc = Vector3.Dot(m, m) - r * r;
			if(cc <= 0f) return false;
			float bb = Vector3.Dot(m, d);
			if(bb > 0f) return false;
			float disc = bb * bb - cc;
			if(disc < 0f) return false;
			float t = -bb - (float)Math.Sqrt(disc);
			if(t < 0f || t > maxDistance) return false;
			Vector3 n = (ray.origin + d * t - c).normalized;
			hit = new RaycastHit(c + n * own, n, t, this);
			return true;
		}

		internal override bool Overlaps(Vector3 position, float radius)
		{
			float r = worldRadius + radius;
			return (position - worldCenter).sqrMagnitude <= r * r;
		}
	}
}
