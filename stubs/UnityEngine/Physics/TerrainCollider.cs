// Stand-in for UnityEngine.TerrainCollider: a heightfield collider read from its TerrainData at the transform's position (rotation and scale ignored, as for terrains).
using System;

namespace UnityEngine
{
	public class TerrainCollider : Collider
	{
		public TerrainData terrainData { get; set; }

		// World height of the surface under (x, z), clamped to the terrain's edge.
		internal float SurfaceY(Vector3 p)
		{
			Vector3 pos = transform.position, size = terrainData.size;
			return pos.y + terrainData.GetInterpolatedHeight(size.x != 0f ? (p.x - pos.x) / size.x : 0f, size.z != 0f ? (p.z - pos.z) / size.z : 0f);
		}

		internal override bool WorldBox(out Bounds b)
		{
			b = new Bounds();
			if(terrainData == null) return false;
			Vector3 size = terrainData.size;
			b = new Bounds(transform.position + size * 0.5f, size);
			return true;
		}

		// Marches along the ray in small steps inside the terrain's box until it passes from above the surface to below, then refines by bisection.
		internal override bool Cast(Ray ray, float radius, float maxDistance, out RaycastHit hit)
		{
			hit = new RaycastHit();
			Bounds b;
			if(!WorldBox(out b)) return false;
			b.extents += new Vector3(0f, radius + 0.01f, 0f);
			Vector3 o = ray.origin, d = ray.direction, lo = b.min, hi = b.max;
			float tIn = 0f, tOut = maxDistance;
			for(int i = 0; i < 3; i++)
			{
				if(Math.Abs(d[i]) < 1e-9f) { if(o[i] < lo[i] || o[i] > hi[i]) return false; continue; }
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				if(t1 > t2) { float t = t1; t1 = t2; t2 = t; }
				tIn = Math.Max(tIn, t1); tOut = Math.Min(tOut, t2);
			}
			if(tIn > tOut) return false;
			Vector3 size = terrainData.size;
			float cell = Math.Max(1e-4f, Math.Min(size.x, size.z) / (terrainData.heightmapResolution - 1));
			float horiz = (float)Math.Sqrt(d.x * d.x + d.z * d.z);
			float span = tOut - tIn;
			float step = horiz > 1e-6f ? 0.5f * cell / horiz : span;
			step = Math.Max(step, span / 100000f);
			// A sphere counts as touching when its centre is radius above the surface height
			// straight below it. On a slope a real sphere touches sooner, so the distance here is
			// larger than Unity's, which stops at the first true contact. For a sphere the hit
			// point is the surface point under the centre rather than the contact point.
			Func<float, float> f = t => { Vector3 p = o + d * t; return p.y - SurfaceY(p) - radius; };
			float prevT = tIn, prevF = f(tIn);
			while(prevT < tOut)
			{
				float t = Math.Min(prevT + Math.Max(step, 1e-6f), tOut);
				float ft = f(t);
				if(prevF > 0f && ft <= 0f)
				{
					float a = prevT, c = t;
					for(int k = 0; k < 30; k++) { float m = (a + c) * 0.5f; if(f(m) > 0f) a = m; else c = m; }
					Vector3 centre = o + d * c;
					Vector3 pos = transform.position;
					Vector3 n = terrainData.GetInterpolatedNormal(size.x != 0f ? (centre.x - pos.x) / size.x : 0f, size.z != 0f ? (centre.z - pos.z) / size.z : 0f);
					Vector3 point = radius > 0f ? new Vector3(centre.x, SurfaceY(centre), centre.z) : centre;
					hit = new RaycastHit(point, n, c, this);
					return true;
				}
				prevT = t; prevF = ft;
			}
			return false;
		}

		internal override bool Overlaps(Vector3 position, float radius)
		{
			Bounds b;
			if(!WorldBox(out b)) return false;
			Vector3 lo = b.min, hi = b.max;
			Vector3 near = new Vector3(Mathf.Clamp(position.x, lo.x, hi.x), position.y, Mathf.Clamp(position.z, lo.z, hi.z));
			float dx = near.x - position.x, dz = near.z - position.z;
			if(dx * dx + dz * dz > radius * radius) return false;
			return position.y - radius <= SurfaceY(near) && position.y + radius >= lo.y;
		}
	}
}
