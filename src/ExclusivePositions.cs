using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On the island root: the places already claimed by spawned objects, in the island's local space.
/// Location choosers add to positions as they accept points; later spawners ask whether a point is
/// free. Cleared when the island despawns.
/// </summary>
public class ExclusivePositions : MonoBehaviour
{
	public List<RadiusPosition> positions = new List<RadiusPosition>();

	public void Clear()
	{
		positions.Clear();
	}

	/// <summary>
	/// True if a circle of radius around localPosition overlaps any claimed position.
	/// </summary>
	public bool DoesPositionConflict(Vector3 localPosition, float radius)
	{
		RadiusPosition radPos = new RadiusPosition(localPosition, radius);
		return radPos.Intersects(positions);
	}
}
