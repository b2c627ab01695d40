// Stand-in for UnityEngine.SplatPrototype, DetailPrototype and DetailRenderMode: the texture and detail settings a TerrainData keeps.
using System;

namespace UnityEngine
{
	[Serializable]
	public sealed class SplatPrototype
	{
		public Texture2D texture { get; set; }
		public Texture2D normalMap { get; set; }
		public Vector2 tileSize { get; set; } = new Vector2(15f, 15f);
		public Vector2 tileOffset { get; set; } = Vector2.zero;
	}

	public enum DetailRenderMode { GrassBillboard = 0, VertexLit = 1, Grass = 2 }

	[Serializable]
	public sealed class DetailPrototype
	{
		public GameObject prototype { get; set; }
		public Texture2D prototypeTexture { get; set; }
		public float minWidth { get; set; } = 1f;
		public float maxWidth { get; set; } = 2f;
		public float minHeight { get; set; } = 1f;
		public float maxHeight { get; set; } = 2f;
		public float noiseSpread { get; set; } = 0.1f;
		public float bendFactor { get; set; } = 0.1f;
		public Color healthyColor { get; set; } = new Color(67f / 255f, 249f / 255f, 42f / 255f, 1f);
		public Color dryColor { get; set; } = new Color(205f / 255f, 188f / 255f, 26f / 255f, 1f);
		public DetailRenderMode renderMode { get; set; } = DetailRenderMode.Grass;
		public bool usePrototypeMesh { get; set; }
	}
}
