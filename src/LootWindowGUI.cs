using UnityEngine;

/// <summary>
/// A window showing item containers through ItemContainerGUIs under it, whose items can be moved
/// to the player's inventory.
/// </summary>
public class LootWindowGUI : GUIWindow
{
	/// <summary>
	/// Moves every item of the shown containers to the inventory. Items the inventory cannot take
	/// stay where they were.
	/// </summary>
	public void TransferItemsToInventory()
	{
		foreach(ItemContainerGUI icGUI in GetComponentsInChildren<ItemContainerGUI>(true))
		{
			ItemContainer container = icGUI.itemContainer;
			if(!container)
			{
				continue;
			}

			foreach(Item item in container.items.ToArray())
			{
				container.RemoveItem(item);
				if(!Inventory.instance.AddItem(item) && item)
				{
					container.ForceAddItem(item);
				}
			}
		}
	}
}
