// Stand-in for UnityEngine.Terrain: holds a TerrainData and the render settings (stored only), and samples the surface height.
using System;

namespace UnityEngine
{
	public class Terrain : Behaviour
	{
		public TerrainData terrainData { get; set; }
		public float detailObjectDistance { get; set; } = 80f;
		public float treeDistance { get; set; } = 5000f;
		public float heightmapPixelError { get; set; } = 5f;
		public float basemapDistance { get; set; } = 1000f;
		public bool castShadows { get; set; } = true;
		public Material materialTemplate { get; set; }

		public void Flush() { }

		// Bilinear surface height under a world position, in world units relative to the terrain's position.
		public float SampleHeight(Vector3 worldPosition)
		{
			if(terrainData == null) return 0f;
			Vector3 pos = transform.position, size = terrainData.size;
			return terrainData.GetInterpolatedHeight(size.x != 0f ? (worldPosition.x - pos.x) / size.x : 0f, size.z != 0f ? (worldPosition.z - pos.z) / size.z : 0f);
		}

		internal bool Covers(Vector3 p)
		{
			if(terrainData == null) return false;
			Vector3 pos = transform.position, size = terrainData.size;
			return p.x >= pos.x && p.x <= pos.x + size.x && p.z >= pos.z && p.z <= pos.z + size.z;
		}

		// The enabled terrain on an active object whose area contains the position's x and z, if any.
		internal static Terrain Under(Vector3 p)
		{
			foreach(Terrain t in FindObjectsOfType(typeof(Terrain)))
				if(t.enabled && t.Covers(p)) return t;
			return null;
		}

		public static GameObject CreateTerrainGameObject(TerrainData assignTerrain)
		{
			var go = new GameObject("Terrain");
			go.AddComponent<Terrain>().terrainData = assignTerrain;
			go.AddComponent<TerrainCollider>().terrainData = assignTerrain;
			return go;
		}
	}
}
