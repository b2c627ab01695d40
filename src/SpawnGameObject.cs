using UnityEngine;

/// <summary>
/// A spawner prefab: SpawnGroup instantiates it and keeps what Spawn makes instead. It is itself a
/// SpawnCollection; Spawn picks one of the collections on this object and under it by chanceWeight,
/// then one of that collection's prefabs at random, and instantiates it at this transform.
/// </summary>
public class SpawnGameObject : SpawnCollection
{
	/// <summary>
	/// Returns null when no collection holds a prefab.
	/// </summary>
	public GameObject Spawn()
	{
		WeightedSelector<SpawnCollection> selector = new WeightedSelector<SpawnCollection>();
		foreach(SpawnCollection collection in GetComponentsInChildren<SpawnCollection>())
		{
			if(collection.prefabs.Length > 0)
			{
				selector.Add(collection, collection.chanceWeight);
			}
		}

		SpawnCollection chosen = selector.Select();
		if(chosen == null)
		{
			return null;
		}

		GameObject prefab = chosen.prefabs[Random.Range(0, chosen.prefabs.Length)];
		if(!prefab)
		{
			return null;
		}

		return Instantiate(prefab, transform.position, transform.rotation) as GameObject;
	}
}
