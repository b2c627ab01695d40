// Stand-in for UnityEngine.Physics: gravity, and ray casts, sphere casts and overlap tests against the enabled colliders of active objects.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Physics
	{
		public const int IgnoreRaycastLayer = 1 << 2;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
		public const int AllLayers = -1;
		public const int kIgnoreRaycastLayer = IgnoreRaycastLayer;
		public const int kDefaultRaycastLayers = DefaultRaycastLayers;
		public const int kAllLayers = AllLayers;

		static Vector3 _gravity = new Vector3(0f, -9.81f, 0f);
		public static Vector3 gravity { get { return _gravity; } set { _gravity = value; } }

		// The colliders that queries can see: enabled, on active objects, their layer in the mask.
		static IEnumerable<Collider> Candidates(int layerMask)
		{
			foreach(Collider c in Object.FindObjectsOfType(typeof(Collider)))
				if(c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0) yield return c;
		}

		static List<RaycastHit> CastAll(Ray ray, float radius, float distance, int layerMask)
		{
			var hits = new List<RaycastHit>();
			if(ray.direction.sqrMagnitude < 0.5f) return hits;
			foreach(var c in Candidates(layerMask))
			{
				RaycastHit h;
				if(c.Cast(ray, radius, distance, out h)) hits.Add(h);
			}
			// Hits are sorted nearest first, and CastNearest relies on that by taking the first
			// entry. Unity leaves the order of RaycastAll results undefined, so only this stub
			// guarantees nearest-first order to its callers.
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits;
		}

		static bool CastNearest(Ray ray, float radius, out RaycastHit hitInfo, float distance, int layerMask)
		{
			var hits = CastAll(ray, radius, distance, layerMask);
			hitInfo = hits.Count > 0 ? hits[0] : new RaycastHit();
			return hits.Count > 0;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit h; return CastNearest(new Ray(origin, direction), 0f, out h, distance, layerMask);
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return CastNearest(new Ray(origin, direction), 0f, out hitInfo, distance, layerMask);
		}
		public static bool Raycast(Ray ray, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit h; return CastNearest(ray, 0f, out h, distance, layerMask);
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return CastNearest(ray, 0f, out hitInfo, distance, layerMask);
		}

		public static RaycastHit[] RaycastAll(Ray ray, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return CastAll(ray, 0f, distance, layerMask).ToArray();
		}
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return CastAll(new Ray(origin, direction), 0f, distance, layerMask).ToArray();
		}

		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return CastNearest(new Ray(origin, direction), radius, out hitInfo, distance, layerMask);
		}
		public static bool SphereCast(Ray ray, float radius, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit h; return CastNearest(ray, radius, out h, distance, layerMask);
		}
		public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return CastNearest(ray, radius, out hitInfo, distance, layerMask);
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
		{
			return Candidates(layerMask).Where(c => c.Overlaps(position, radius)).ToArray();
		}
	}
}
