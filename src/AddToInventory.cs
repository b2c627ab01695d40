/*
 * Adds this object's Item to the inventory, either at start or after loading completes. A positive
 * stackSize replaces a stackable item's stack. The component then destroys itself, so the add
 * happens once.
 */
using UnityEngine;

public class AddToInventory : MonoBehaviour
{

		public bool waitForLoadComplete = true;
		public int stackSize = 1;


		void Start ()
		{
				if (waitForLoadComplete) {
						SaveMaster.instance.loadCompleteEvent += AddItem;
				} else {
						AddItem ();
				}
		}

		void AddItem ()
		{
				SaveMaster.instance.loadCompleteEvent -= AddItem;

				Item item = GetComponent<Item> ();
				if (item) {
						if (item.isStackable && stackSize > 0) {
								item.stackSize = stackSize;
						}
						Inventory.instance.AddItem (item);
				}
				Destroy (this);
		}
}
