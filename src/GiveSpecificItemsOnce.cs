/*
 * After the save system finishes loading, adds the listed items to the inventory once, using a
 * PlayerPrefs key to stop repeats.
 */
using UnityEngine;

public class GiveSpecificItemsOnce : MonoBehaviour {

	public ItemCount[] items;

	public string saveFlag = "debugitemsfortester";

	void Start()
	{
		SaveMaster.instance.loadCompleteEvent += AddItems;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void AddItems()
	{

		// Unsubscribing first means a later load does not run this again.
		SaveMaster.instance.loadCompleteEvent -= AddItems;

		if (PlayerPrefs.HasKey(saveFlag))
		{
			return;
		}

		foreach (ItemCount itemCount in items)
		{
			GameObject newItemGO = Instantiate(itemCount.itemPrefab) as GameObject;
			Item newItem = newItemGO.GetComponent<Item>();
			if (newItem.isStackable)
			{
				// A count of zero or less keeps the prefab's own stack size.
				if (itemCount.count > 0)
				{
					newItem.stackSize = itemCount.count;
				}
			}

			Inventory.instance.AddItem(newItem);
		}

		PlayerPrefs.SetInt(saveFlag, 1);

	}
}
