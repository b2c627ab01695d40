/*
 * Gives the child items to the inventory once per save. After the first load completes, it sets
 * and saves the AddedInitialInventoryItems flag, so later starts return early.
 */
using UnityEngine;

public class AddInitialItemsToInventory : MonoBehaviour
{
		void Start ()
		{
				if (SaveFlags.instance.HasFlag ("AddedInitialInventoryItems"))
						return;

				SaveMaster.instance.loadCompleteEvent += OnLoadComplete;
		}

		void OnLoadComplete ()
		{
				SaveMaster.instance.loadCompleteEvent -= OnLoadComplete;
				SaveFlags.instance.AddFlag ("AddedInitialInventoryItems");
				SaveMaster.Save (SaveFlags.instance);

				Item[] items = GetComponentsInChildren<Item> ();
				Inventory.instance.AddItems (items);
		}
}
