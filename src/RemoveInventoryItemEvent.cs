/*
 * On start, removes one unit of the item with itemID from the inactive item container, if such an
 * item is found.
 */
using UnityEngine;

public class RemoveInventoryItemEvent : GameEvent {

	public int itemID;
	
	public override void OnStartEvent() {
		print ("starting event");
		Item item = Inventory.instance.inactiveItemContainer.GetItemWithID(itemID);
		if (item) {
			Inventory.instance.inactiveItemContainer.RemoveItem(item, 1);
		}
	}
}
