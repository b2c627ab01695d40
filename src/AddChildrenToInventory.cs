using UnityEngine;

/// <summary>
/// Adds every Item under this object, itself included, to the inventory, either at once or when
/// loading completes. A positive stackSize overrides the stack size of each stackable item.
/// </summary>
public class AddChildrenToInventory : MonoBehaviour
{

	public bool waitForLoadComplete = true;
	public int stackSize = 1;


	void Start ()
	{
		if (waitForLoadComplete) {
			SaveMaster.instance.loadCompleteEvent += AddItems;
		} else {
			AddItems ();
		}
	}

	void AddItems ()
	{
		SaveMaster.instance.loadCompleteEvent -= AddItems;

		var items = GetComponentsInChildren<Item> ();
		foreach (var item in items) {
			if (item.isStackable && stackSize > 0) {
				item.stackSize = stackSize;
			}
			Inventory.instance.AddItem (item);
		}
	}
}
