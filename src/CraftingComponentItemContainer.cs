using UnityEngine;

/// <summary>
/// Accepts only items that carry a CraftingItem component.
/// </summary>
public class CraftingComponentItemContainer : SavableItemContainer
{
	public override bool CanAddItem (Item item)
	{
		if (item.GetComponent<CraftingItem> ()) {
			return true;
		}
		return false;
	}
}
