/*
 * On a switch toggle, moves this object high above the centre of the nearest island within range
 * of east, north, or logs an error when none is found.
 */
using UnityEngine;

public class TeleportPlayerToNearbyIsland : BooleanSwitch
{
	public int north;
	public int east;
	public int range = 20;

	protected override void OnButtonPressed()
	{
		GridPosition gp = IslandPlacement.instance.NearestIslandGridPosition(east, north, range);
		if (gp != GridPosition.zero)
		{
			Teleport(gp);
		}
		else
		{
			Debug.LogError("No island in area to teleport to");
		}
	}

	private void Teleport(GridPosition gp)
	{
		Vector3 islandPos = IslandPlacement.instance.GridToWorld(gp);
		Vector3 worldPos = VirtualPosition.VirtualToWorld(islandPos);
		// Offset toward center of island
		worldPos += new Vector3(256, 0, 256);
		transform.position = worldPos + new Vector3(0, 500, 0);

	}
}
