/*
 * Converts an object's virtual position to an island grid cell and compares a distance along
 * direction with threshold. The object is the argument if it is a GameObject, and otherwise this
 * one.
 */
using UnityEngine;

public class WorldGridDistanceCondition : Condition {
  public CompareType compareType;
  public int threshold;
  public WorldDirection direction;

  public override bool OnCheckCondition(object o)
	{
    GameObject go = o as GameObject;
    if (go == null) {
      go = gameObject;
    }

    GridPosition gridPos = IslandPlacement.instance.WorldToGrid(go.transform.GetVirtualPosition());

    int dist = 0;
    // North and East use y and x as they are, while South and West negate them, so cells on the
    // far side count as negative.
    switch (direction) {
    case WorldDirection.North:
      dist = gridPos.y;
      break;
    case WorldDirection.South:
      dist = -gridPos.y;
      break;
    case WorldDirection.East:
      dist = gridPos.x;
      break;
    case WorldDirection.West:
      dist = -gridPos.x;
      break;
    default:
      // Any other direction uses the larger axis distance; for example, cell (3, -5) gives 5.
      dist = Mathf.Max(Mathf.Abs(gridPos.x), Mathf.Abs(gridPos.y));
      break;
    }

		return CompareHelper.Compare(dist, threshold, compareType);
	}
}
