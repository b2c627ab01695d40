using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Carried down a recipe's crafting tree during one craft: where results go, the result made so
/// far, and the summed ingredient powers per tag.
/// </summary>
public class CraftingTreePassObject
{
	public ItemContainer itemContainer;
	public GameObject rootItem;
	public List<CraftingPower> powerList = new List<CraftingPower>();

	List<Transform> _reachedGroups = new List<Transform>();

	public int GetPower(RecipeComponentTag tag)
	{
		int power = 0;
		foreach(CraftingPower craftingPower in powerList)
		{
			if(craftingPower.tag == tag)
			{
				power += craftingPower.power;
			}
		}
		return power;
	}

	/// <summary>
	/// The power available for the node's minimum power tag.
	/// </summary>
	public int GetPower(CraftingTreeNode node)
	{
		return GetPower(node.minimumPower.tag);
	}

	/// <summary>
	/// True the first time this craft reaches the nodes under parent.
	/// </summary>
	public bool ReachGroup(Transform parent)
	{
		if(_reachedGroups.Contains(parent))
		{
			return false;
		}
		_reachedGroups.Add(parent);
		return true;
	}
}
