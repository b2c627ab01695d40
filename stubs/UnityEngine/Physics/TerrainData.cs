// Stand-in for UnityEngine.TerrainData: the heightmap, splat (alpha) maps, detail layers and prototypes of a terrain, stored in flat arrays.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class TerrainData : Object
	{
		int _hRes = 33;
		float[] _heights = new float[33 * 33];
		int _aRes = 512;
		float[] _alpha;
		int _alphaLayers;
		int _dRes, _dPerPatch = 8;
		List<int[]> _details = new List<int[]>();
		SplatPrototype[] _splats = new SplatPrototype[0];
		DetailPrototype[] _detailPrototypes = new DetailPrototype[0];

		public Vector3 size { get; set; } = new Vector3(32f, 1f, 32f);

		// ---- heightmap: normalized heights 0..1, indexed [y, x] in the arrays that go in and out ----

		public int heightmapResolution
		{
			get { return _hRes; }
			set
			{
				// Any value of 2 or more is kept as given, and the samples of the corner both
				// sizes share are kept. Unity instead rounds the resolution to a power of two plus
				// one.
				int res = Math.Max(2, value);
				if(res == _hRes) return;
				var h = new float[res * res];
				for(int y = 0; y < Math.Min(res, _hRes); y++)
					for(int x = 0; x < Math.Min(res, _hRes); x++) h[y * res + x] = _heights[y * _hRes + x];
				_hRes = res; _heights = h;
			}
		}
		public int heightmapWidth { get { return _hRes; } }
		public int heightmapHeight { get { return _hRes; } }

		static void CheckArea(int xBase, int yBase, int width, int height, int w, int h)
		{
			if(xBase < 0 || yBase < 0 || width < 0 || height < 0 || xBase + width > w || yBase + height > h)
				throw new ArgumentException("Trying to access out-of-bounds terrain data.");
		}

		public float[,] GetHeights(int xBase, int yBase, int width, int height)
		{
			CheckArea(xBase, yBase, width, height, _hRes, _hRes);
			var r = new float[height, width];
			for(int y = 0; y < height; y++)
				for(int x = 0; x < width; x++) r[y, x] = _heights[(yBase + y) * _hRes + xBase + x];
			return r;
		}

		public void SetHeights(int xBase, int yBase, float[,] heights)
		{
			int height = heights.GetLength(0), width = heights.GetLength(1);
			CheckArea(xBase, yBase, width, height, _hRes, _hRes);
			for(int y = 0; y < height; y++)
				for(int x = 0; x < width; x++) _heights[(yBase + y) * _hRes + xBase + x] = Mathf.Clamp01(heights[y, x]);
		}

		float Sample(int x, int y) { return _heights[Mathf.Clamp(y, 0, _hRes - 1) * _hRes + Mathf.Clamp(x, 0, _hRes - 1)]; }

		// Height in world units at a heightmap sample.
		public float GetHeight(int x, int y) { return Sample(x, y) * size.y; }

		// Bilinear height in world units at normalized coordinates (0..1 across the terrain).
		public float GetInterpolatedHeight(float x, float y)
		{
			float fx = Mathf.Clamp01(x) * (_hRes - 1), fy = Mathf.Clamp01(y) * (_hRes - 1);
			int x0 = Math.Min((int)fx, _hRes - 2), y0 = Math.Min((int)fy, _hRes - 2);
			float tx = fx - x0, ty = fy - y0;
			float a = Sample(x0, y0) + (Sample(x0 + 1, y0) - Sample(x0, y0)) * tx;
			float b = Sample(x0, y0 + 1) + (Sample(x0 + 1, y0 + 1) - Sample(x0, y0 + 1)) * tx;
			return (a + (b - a) * ty) * size.y;
		}

		// World-space height gradient (rise per unit along x and along z) at normalized coordinates.
		Vector2 Gradient(float x, float y)
		{
			float cx = 1f / (_hRes - 1), cz = cx;
			float dx = (GetInterpolatedHeight(x + cx, y) - GetInterpolatedHeight(x - cx, y)) / ((Mathf.Clamp01(x + cx) - Mathf.Clamp01(x - cx)) * size.x);
			float dz = (GetInterpolatedHeight(x, y + cz) - GetInterpolatedHeight(x, y - cz)) / ((Mathf.Clamp01(y + cz) - Mathf.Clamp01(y - cz)) * size.z);
			return new Vector2(float.IsNaN(dx) || float.IsInfinity(dx) ? 0f : dx, float.IsNaN(dz) || float.IsInfinity(dz) ? 0f : dz);
		}

		// Slope in degrees at normalized coordinates.
		public float GetSteepness(float x, float y)
		{
			Vector2 g = Gradient(x, y);
			return (float)Math.Atan(Math.Sqrt(g.x * g.x + g.y * g.y)) * Mathf.Rad2Deg;
		}

		public Vector3 GetInterpolatedNormal(float x, float y)
		{
			Vector2 g = Gradient(x, y);
			return new Vector3(-g.x, 1f, -g.y).normalized;
		}

		// ---- splat (alpha) maps, indexed [y, x, layer] ----

		public int alphamapResolution
		{
			get { return _aRes; }
			set { int res = Math.Max(16, value); if(res != _aRes) { _aRes = res; _alpha = null; } }
		}
		public int alphamapWidth { get { return _aRes; } }
		public int alphamapHeight { get { return _aRes; } }
		public int alphamapLayers { get { return _splats.Length; } }

		public SplatPrototype[] splatPrototypes
		{
			get { return (SplatPrototype[])_splats.Clone(); }
			set { _splats = value != null ? (SplatPrototype[])value.Clone() : new SplatPrototype[0]; _alpha = null; }
		}

		// The maps start with all weight on the first layer.
		float[] Alpha()
		{
			int layers = alphamapLayers;
			if(_alpha != null && _alphaLayers == layers) return _alpha;
			_alphaLayers = layers;
			_alpha = new float[_aRes * _aRes * layers];
			if(layers > 0) for(int i = 0; i < _aRes * _aRes; i++) _alpha[i * layers] = 1f;
			return _alpha;
		}

		public float[,,] GetAlphamaps(int x, int y, int width, int height)
		{
			CheckArea(x, y, width, height, _aRes, _aRes);
			var a = Alpha();
			int layers = _alphaLayers;
			var r = new float[height, width, layers];
			for(int j = 0; j < height; j++)
				for(int i = 0; i < width; i++)
					for(int l = 0; l < layers; l++) r[j, i, l] = a[((y + j) * _aRes + x + i) * layers + l];
			return r;
		}

		public void SetAlphamaps(int x, int y, float[,,] map)
		{
			int height = map.GetLength(0), width = map.GetLength(1);
			CheckArea(x, y, width, height, _aRes, _aRes);
			if(map.GetLength(2) != alphamapLayers) throw new ArgumentException("X or Y base out of bounds. Setting up to " + map.GetLength(2) + " layers but the terrain has " + alphamapLayers + " splat layers.");
			var a = Alpha();
			int layers = _alphaLayers;
			for(int j = 0; j < height; j++)
				for(int i = 0; i < width; i++)
					for(int l = 0; l < layers; l++) a[((y + j) * _aRes + x + i) * layers + l] = map[j, i, l];
		}

		// ---- details: one int[y, x] density layer per detail prototype ----

		public DetailPrototype[] detailPrototypes
		{
			get { return (DetailPrototype[])_detailPrototypes.Clone(); }
			set { _detailPrototypes = value != null ? (DetailPrototype[])value.Clone() : new DetailPrototype[0]; }
		}

		public int detailResolution { get { return _dRes; } }
		public int detailResolutionPerPatch { get { return _dPerPatch; } }
		public int detailWidth { get { return _dRes; } }
		public int detailHeight { get { return _dRes; } }

		public void SetDetailResolution(int detailResolution, int resolutionPerPatch)
		{
			_dRes = Math.Max(0, detailResolution);
			_dPerPatch = Math.Max(1, resolutionPerPatch);
			_details.Clear();
		}

		int[] Layer(int layer)
		{
			if(layer < 0) throw new ArgumentException("Invalid detail layer index " + layer);
			while(_details.Count <= layer) _details.Add(new int[_dRes * _dRes]);
			return _details[layer];
		}

		public int[,] GetDetailLayer(int xBase, int yBase, int width, int height, int layer)
		{
			CheckArea(xBase, yBase, width, height, _dRes, _dRes);
			var d = Layer(layer);
			var r = new int[height, width];
			for(int y = 0; y < height; y++)
				for(int x = 0; x < width; x++) r[y, x] = d[(yBase + y) * _dRes + xBase + x];
			return r;
		}

		public void SetDetailLayer(int xBase, int yBase, int layer, int[,] details)
		{
			int height = details.GetLength(0), width = details.GetLength(1);
			CheckArea(xBase, yBase, width, height, _dRes, _dRes);
			var d = Layer(layer);
			for(int y = 0; y < height; y++)
				for(int x = 0; x < width; x++) d[(yBase + y) * _dRes + xBase + x] = Math.Max(0, details[y, x]);
		}

		/// <summary>
		/// Does nothing in this stub. Unity reloads the values of the available prototypes, such as
		/// detail mesh assets, into the terrain data.
		/// </summary>
		public void RefreshPrototypes() { }
	}
}
