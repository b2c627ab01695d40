using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A circle of ground claimed by one object, in the island's local space. Only x and z are
/// compared: heights differ by each spawner's vertical offset and say nothing about the footprint.
/// </summary>
public class RadiusPosition
{
	public Vector3 position;
	public float radius;

	public RadiusPosition(Vector3 position, float radius)
	{
		this.position = position;
		this.radius = radius;
	}

	/// <summary>
	/// True when the two circles overlap; circles that only touch do not.
	/// </summary>
	public bool Intersects(RadiusPosition other)
	{
		Vector2 a = new Vector2(position.x, position.z);
		Vector2 b = new Vector2(other.position.x, other.position.z);
		return Vector2.Distance(a, b) < radius + other.radius;
	}

	public bool Intersects(List<RadiusPosition> others)
	{
		foreach (RadiusPosition other in others)
		{
			if (Intersects(other))
			{
				return true;
			}
		}
		return false;
	}
}
