using UnityEngine;

[RequireComponent(typeof(PrefabSelector))]
public class RecipeResultFromPrefabSelector : RecipeResult {
	protected override GameObject GetItemPrefab()
	{
    PrefabSelector ps = GetComponent< PrefabSelector >();
    // Each craft asks the selector again, so results may vary.
    GameObject prefabToSpawn = ps.SelectPrefab();

    return prefabToSpawn;
	}
}
