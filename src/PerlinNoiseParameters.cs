using System;
using UnityEngine;

/// <summary>
/// Inspector settings for one layer of PerlinNoise. Coordinates are divided by zoom and then moved
/// by shift, so a larger zoom gives broader features and shift picks another part of the noise.
/// </summary>
[Serializable]
public class PerlinNoiseParameters
{
	public int octaves = 1;
	public float persistance = 0.5f;
	public float zoom = 1f;
	/// <summary>
	/// Cut-off that callers compare samples against; sampling does not use it.
	/// </summary>
	public float threshold = 0.5f;
	public Vector2 shift = Vector2.zero;

	/// <summary>
	/// Raw noise, about -1 to 1.
	/// </summary>
	public float SampleNoise(float x, float y)
	{
		return PerlinNoise.SampleNoise(x / zoom + shift.x, y / zoom + shift.y, persistance, octaves);
	}

	/// <summary>
	/// The same noise mapped to about 0 to 1.
	/// </summary>
	public float SampleNormalizedNoise(float x, float y)
	{
		return PerlinNoise.SampleNormalizedNoise(x / zoom + shift.x, y / zoom + shift.y, persistance, octaves);
	}
}
