/*
 * Picks a random walkable position within 20 units from the nav grid on the terrain of the island
 * generator at this object's virtual position.
 */
using UnityEngine;

public class SpawnNavgridPrefabAction : SpawnPrefabAction {

	protected override Vector3 GetLocation() {

		
		IslandGenerator generator = IslandPlacement.instance.GetGeneratorAtVirtual(transform.GetVirtualPosition());
		if(generator) {
			Transform terrainTransform = generator.terrainTransform;

			if(terrainTransform) {
				NavGrid grid = terrainTransform.GetComponent<NavGrid>();

				if(grid) {
					Vector3[] possiblePositions = grid.GetWalkablePositionsInRadius(transform.position, 20f, true);
		
					if(possiblePositions.Length > 0) {
						int randIndex = Random.Range(0, possiblePositions.Length);
						return possiblePositions[randIndex];
					}
				}
			}
		}

		Debug.LogError(name + ": there was an error getting the correct nav grid component", this);
		// Returning Vector3.zero makes the base DoAction log an error and spawn nothing.
		return Vector3.zero;
	}
}
