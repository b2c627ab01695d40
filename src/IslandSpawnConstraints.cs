/*
 * Describes one island kind: its prefab, its footprint size and a weight per cell for the weighted
 * pick IslandPlacement makes among enabled kinds. Bounds on position set the weight to zero
 * outside an allowed region.
 */
using UnityEngine;

public class IslandSpawnConstraints : MonoBehaviour {

	/// <summary>
	/// Cells per side; IslandPlacement treats any value above 1 as a large island and registers a
	/// 2×2 footprint for 2.
	/// </summary>
	public int size = 1;

	public GameObject islandGenPrefab;




	public int maxCount = 0;





	public float baseWeight = 1f;
	public float bonusWeight = 0f;

	public float minWeight = 0f;
	public float maxWeight = 0f;



	public float distanceScalar = 0f;
	public float xDistanceScalar = 0f;
	public float yDistanceScalar = 0f;

	public float minDistanceFromOrigin = 0f;
	public float maxDistanceFromOrigin = 0f;
	public float minYDistance = 0f;
	public float maxYDistance = 0f;
	public float minXDistance = 0f;
	public float maxXDistance = 0f;





	private int _spawnCount = 0;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}



	/// <summary>
	/// Example: baseWeight 1, distanceScalar 0.5, distance 4 and bonusWeight 0 give 3, and
	/// maxWeight 2 lowers that to 2. The x and y scalars multiply signed coordinates, so negative
	/// cells lower the weight.
	/// </summary>
	public float GetWeight(GridPosition gridLoc)
	{
		float distanceFromOrigin = gridLoc.Distance(GridPosition.zero);

		if (CanSpawn(gridLoc, distanceFromOrigin))
		{
			float weight = baseWeight;

			if (distanceScalar > 0f)
			{
				weight += distanceScalar*distanceFromOrigin;
			}
			if (yDistanceScalar > 0f)
			{
				weight += yDistanceScalar * gridLoc.y;
			}
			if (xDistanceScalar > 0f)
			{
				weight += xDistanceScalar * gridLoc.x;
			}

			weight += bonusWeight;
			if (weight < 0f)
			{
				weight = 0f;
			}

			// Clamps run in order: negatives to 0, then the minWeight floor, then maxWeight only
			// when it is positive.
			if (weight < minWeight)
			{
				weight = minWeight;
			}
			if (maxWeight>0f && weight > maxWeight)
			{
				weight = maxWeight;
			}
            return weight;
		}
		return 0f;
	}

	/// <summary>
	/// Each bound applies only when it is set above zero, so zero leaves that side unlimited.
	/// </summary>
	bool CanSpawn(GridPosition gridLoc, float distanceFromOrigin)
	{
		if (minDistanceFromOrigin > 0f && distanceFromOrigin < minDistanceFromOrigin)
		{
			return false;
		}
		if (maxDistanceFromOrigin > 0f && distanceFromOrigin > maxDistanceFromOrigin)
		{
			return false;
		}
		if (minXDistance > 0f && gridLoc.x < minXDistance)
		{
			return false;
		}
		if (maxXDistance > 0f && gridLoc.x > maxXDistance)
		{
			return false;
		}
		if (minYDistance > 0f && gridLoc.y < minYDistance)
		{
			return false;
		}
		if (maxYDistance > 0f && gridLoc.y > maxYDistance)
		{
			return false;
		}
		// _spawnCount is never incremented, so this cap never blocks a spawn.
		if (maxCount > 0 && _spawnCount >= maxCount)
		{
			return false;
		}
		return true;
	}





}
