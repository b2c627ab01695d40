/*
 * Picks one of the loot prefabs, weighted by each item's chance, and builds a new selector on
 * every call.
 */
using UnityEngine;

public class PrefabSelector : MonoBehaviour
{
	public LootItem[] prefabs;
	
	public GameObject SelectPrefab()
	{
		WeightedSelector<GameObject> selector = new WeightedSelector<GameObject>();
		foreach(LootItem loot in prefabs)
		{
			selector.Add(loot.prefab, loot.chance);
		}
		
		return selector.Select();
	}
}
