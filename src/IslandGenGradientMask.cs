using UnityEngine;

/// <summary>
/// Radial falloff over a square grid: each cell is multiplied by max at the center, falling in a
/// straight line to min at radius and staying at min beyond it.
/// </summary>
public class IslandGenGradientMask
{
	public float radius;
	public Vector2 center;
	public int gridSize;
	public float min;
	public float max;

	/// <summary>
	/// Scales grid[x, y] in place for x and y below gridSize.
	/// </summary>
	public void Apply(float[,] grid)
	{
		for (int y = 0; y < gridSize; y++)
		{
			for (int x = 0; x < gridSize; x++)
			{
				float dist = Vector2.Distance(new Vector2(x, y), center);
				// Lerp clamps, so cells past the radius get min.
				grid[x, y] *= Mathf.Lerp(max, min, dist / radius);
			}
		}
	}
}
