// Stand-in for UnityEngine.Collider: the shape base class that Physics' raycasts and overlap tests read. Its shape is its world bounds.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		bool _enabled = true;
		public bool enabled { get { return _enabled; } set { _enabled = value; } }
		public bool isTrigger { get; set; }

		// The Rigidbody on this object or on its nearest ancestor.
		public Rigidbody attachedRigidbody
		{
			get
			{
				if(gameObject == null) return null;
				foreach(var go in gameObject.SelfAndAncestors()) { var rb = go.GetComponent<Rigidbody>(); if(rb != null) return rb; }
				return null;
			}
		}

		public Bounds bounds { get { Bounds b; return WorldBox(out b) ? b : new Bounds(transform.position, Vector3.zero); } }

		// The box in local space (centre, size) that box-like colliders count as; a plain Collider has no shape.
		internal virtual bool LocalBox(out Vector3 center, out Vector3 size) { center = size = Vector3.zero; return false; }

		// The world axis-aligned box around the transformed local box.
		internal virtual bool WorldBox(out Bounds result)
		{
			Vector3 c, s;
			result = new Bounds();
			if(!LocalBox(out c, out s)) return false;
			Transform t = transform;
			Vector3 e = s * 0.5f;
			bool first = true;
			for(int i = 0; i < 8; i++)
			{
				Vector3 p = t.TransformPoint(c + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z));
				if(first) { result = new Bounds(p, Vector3.zero); first = false; }
				else result.Encapsulate(p);
			}
			return true;
		}

		// Sweeps a sphere of the given radius (0 for a ray) along the ray; a shape that already contains the start is not hit.
		internal virtual bool Cast(Ray ray, float radius, float maxDistance, out RaycastHit hit)
		{
			hit = new RaycastHit();
			Bounds b;
			if(!WorldBox(out b)) return false;
			b.extents += new Vector3(radius, radius, radius);
			Vector3 o = ray.origin, d = ray.direction, lo = b.min, hi = b.max;
			float tIn = float.NegativeInfinity, tOut = float.PositiveInfinity;
			int axis = -1;
			for(int i = 0; i < 3; i++)
			{
				if(Math.Abs(d[i]) < 1e-9f) { if(o[i] < lo[i] || o[i] > hi[i]) return false; continue; }
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				if(t1 > t2) { float t = t1; t1 = t2; t2 = t; }
				if(t1 > tIn) { tIn = t1; axis = i; }
				if(t2 < tOut) tOut = t2;
			}
			if(axis < 0 || tIn > tOut || tIn < 0f || tIn > maxDistance) return false;
			Vector3 n = Vector3.zero;
			n[axis] = d[axis] > 0f ? -1f : 1f;
			Vector3 at = o + d * tIn;
			b.extents -= new Vector3(radius, radius, radius);
			Vector3 p = Vector3.Max(b.min, Vector3.Min(b.max, at));
			hit = new RaycastHit(p, n, tIn, this);
			return true;
		}

		// Whether the shape reaches into the sphere.
		internal virtual bool Overlaps(Vector3 position, float radius)
		{
			Bounds b;
			if(!WorldBox(out b)) return false;
			Vector3 p = Vector3.Max(b.min, Vector3.Min(b.max, position));
			return (p - position).sqrMagnitude <= radius * radius;
		}
	}
}
