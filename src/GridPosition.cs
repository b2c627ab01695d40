using System;
using UnityEngine;

/// <summary>
/// Integer cell on a grid: the world's island grid or an island's nav grid. Compared by value, so it
/// works as a Dictionary key; do not change x or y of a position while it is a key.
/// </summary>
[Serializable]
public class GridPosition
{
	public int x;
	public int y;

	public GridPosition()
	{
	}

	public GridPosition(int x, int y)
	{
		this.x = x;
		this.y = y;
	}

	/// <summary>
	/// A new (0,0) on every read, so a caller changing it cannot move everyone else's zero.
	/// </summary>
	public static GridPosition zero
	{
		get { return new GridPosition(0, 0); }
	}

	/// <summary>
	/// Chebyshev distance in cells: diagonal steps count as 1, so (0,0) to (3,-5) is 5. It matches the
	/// square of cells spawned around the player, and never overestimates a path of 1 and
	/// root-2 steps, so A* may use it as its estimate.
	/// </summary>
	public int Distance(GridPosition other)
	{
		return Mathf.Max(Mathf.Abs(other.x - x), Mathf.Abs(other.y - y));
	}

	/// <summary>
	/// Straight-line cost of a step to another cell: 1 to a side neighbour, root 2 to a diagonal one.
	/// </summary>
	public float GetNeighborDistance(GridPosition other)
	{
		int dx = other.x - x;
		int dy = other.y - y;
		return Mathf.Sqrt(dx * dx + dy * dy);
	}

	public static bool operator ==(GridPosition a, GridPosition b)
	{
		if (ReferenceEquals(a, b))
		{
			return true;
		}
		if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
		{
			return false;
		}
		return a.x == b.x && a.y == b.y;
	}

	public static bool operator !=(GridPosition a, GridPosition b)
	{
		return !(a == b);
	}

	public override bool Equals(object obj)
	{
		return this == (obj as GridPosition);
	}

	public override int GetHashCode()
	{
		unchecked
		{
			return (x * 397) ^ y;
		}
	}

	public override string ToString()
	{
		return "(" + x + "," + y + ")";
	}
}
