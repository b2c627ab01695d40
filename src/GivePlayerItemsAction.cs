/*
 * Adds each listed item count to the inventory and, when showInfoText is set, shows a received
 * message built from the Item component on that entry's prefab.
 */
using UnityEngine;

public class GivePlayerItemsAction : MonoBehaviour, IAction {
	public ItemCount[] items;
	public bool showInfoText = true;

	public bool DoAction(object o) {
		foreach(ItemCount itemCount in items) {
			Inventory.instance.AddItem(itemCount);

			if(showInfoText) {
				GUIMaster.ShowInfoText(itemCount.itemPrefab.GetComponent<Item>().title + " received");
			}
		}

		return true;
	}
}
