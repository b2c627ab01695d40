using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// One ingredient slot of a recipe, or, on a CraftingItem, what the ingredient counts as. A slot
/// and an ingredient match when their component IDs share a value.
/// </summary>
[Serializable]
public class CraftingRecipeComponent
{
	public List<RecipeComponentTag> tags = new List<RecipeComponentTag>();
	public GameObject specificItem;
	public int count = 1;
	public bool notConsumed;
	public float consumeChancePer = 1f;
	public bool isOptional;

	/// <summary>
	/// The tag values, plus the specific item's Item.id stored as -1 - id so that it can never
	/// equal a tag value.
	/// </summary>
	public int[] GetComponentIDArray()
	{
		List<int> ids = new List<int>();
		foreach(RecipeComponentTag tag in tags)
		{
			ids.Add((int)tag);
		}

		if(specificItem)
		{
			Item item = specificItem.GetComponent<Item>();
			if(item)
			{
				ids.Add(-1 - item.id);
			}
		}

		return ids.ToArray();
	}
}
