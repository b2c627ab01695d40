using UnityEngine;

/// <summary>
/// Acts as a pass-through target. Each item added here is removed again, handed to
/// Inventory.AddItem to find its place, and told it was added to the inventory.
/// </summary>
public class InventorySortItemContainer : ItemContainer
{

	protected override void OnAddItem (Item item)
	{
		RemoveItem (item);
		Inventory.instance.AddItem (item);
		if (item != null) {
			item.OnAddedToInventory ();
		}
	}
}
