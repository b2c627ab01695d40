using UnityEngine;

/// <summary>
/// A ConditionTree whose leaves name prefabs: each leaf that passes its conditions for the context
/// and carries both a PrefabReference and a WeightedObject is a candidate, picked at random by
/// weight.
/// </summary>
public class PrefabSelectorTree : ConditionTree
{
	/// <summary>
	/// The context is passed to every condition on the way down. Null when no leaf qualifies.
	/// </summary>
	public GameObject SelectPrefab(GameObject context)
	{
		Transform[] leaves = Traverse(context);

		WeightedSelector<GameObject> selector = new WeightedSelector<GameObject>();
		foreach (Transform leaf in leaves)
		{
			PrefabReference reference = leaf.GetComponent<PrefabReference>();
			WeightedObject weighted = leaf.GetComponent<WeightedObject>();
			if (reference && reference.prefab && weighted)
			{
				selector.Add(reference.prefab, weighted.weight);
			}
		}

		return selector.Select();
	}
}
