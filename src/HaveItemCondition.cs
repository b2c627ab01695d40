using UnityEngine;

/// <summary>
/// Passes while the player's inventory holds an item with the same id as itemPrefab.
/// </summary>
public class HaveItemCondition : Condition
{
	public GameObject itemPrefab;

	public override bool OnCheckCondition(object o)
	{
		if(Inventory.instance.GetItemByPrefab(itemPrefab))
		{
			return true;
		}
		return false;
	}
}
