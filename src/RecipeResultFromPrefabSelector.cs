/*
 * A recipe result whose prefab comes from the required PrefabSelector on the same object at each
 * craft.
 */
using UnityEngine;

[RequireComponent(typeof(PrefabSelector))]
public class RecipeResultFromPrefabSelector : RecipeResult {
	protected override GameObject GetItemPrefab()
	{
    PrefabSelector prefabSelector = GetComponent< PrefabSelector >();
    return prefabSelector.SelectPrefab();
	}
}
