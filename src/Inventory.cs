/*
 * Acts as the single point where items are added to, removed from, looked up in and destroyed from
 * the player's containers. instance is set in Awake. Boat items go to the boat window. A stackable
 * item first joins any container already holding its ID, and otherwise the first of
 * inactiveContainers that accepts it takes it. MoveToActive and MoveToInactive switch items
 * between the two states and keep at most one active item per shared tag. Most successful changes
 * notify OnUpdateInventory, and money is the stack size of the item with ID 58.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Inventory : MonoBehaviour
{
		public InactiveItemsContainer inactiveItemContainer;
		public ItemContainer activeItemContainer;
		public ItemContainer[] inactiveContainers;
		public GameObject moneyPrefab;
		public static Inventory instance;

		public Observer OnUpdateInventory = new Observer ();

		public bool AddItem (Item newItem)
		{
				// Boat items skip the inventory entirely, and the boat container's answer is
				// returned as is.
				if (newItem.GetComponent<BoatItem> () || newItem.GetComponent<PlayerPlaceBoat> ()) {
						return BoatWindow.instance.itemContainer.AddItem (newItem);
				}
			
				if (newItem.isStackable) {

						// A stackable item goes to the first container, inactive ones before the
						// active one, that already holds its ID. The notification is sent before
						// AddItem, so it fires even when that add fails.
						foreach (var container in inactiveContainers) {
								if (container.GetItemWithID (newItem.id)) {
										OnUpdateInventory.Notify ();	
										return container.AddItem (newItem);
								}
						}
						if (activeItemContainer.GetItemWithID (newItem.id)) {
								OnUpdateInventory.Notify ();	
								return activeItemContainer.AddItem (newItem);
						}
				}

				// New items are offered to inactiveContainers in order and the first to accept
				// wins. activeItemContainer is not tried here, so fresh items start out inactive.
				foreach (var container in inactiveContainers) {
						if (container.AddItem (newItem)) {
								OnUpdateInventory.Notify ();	
								return true;
						}
				}

				return false;
		}

		public bool AddItems (IEnumerable<Item> items)
		{
				// Every item is tried even after a failure, and the result is false if any single
				// add failed.
				bool success = true;
				foreach (var item in items) {
						if (!AddItem (item)) {
								success = false;
						}
				}
				return success;
		}

		public bool AddItem (ItemCount itemCount)
		{
				// This reads the prefab's own Item, without spawning anything, only to learn
				// whether it stacks.
				Item item = itemCount.itemPrefab.GetComponent<Item> ();

				var existingItem = GetItemByPrefab (itemCount.itemPrefab);
				// When a matching stack exists, count is added to it in place and no object is
				// created. For example, holding 5 and adding 3 leaves a stack of 8.
				if (item.isStackable && existingItem) {
					existingItem.ModifyStackSize(itemCount.count);
						return true;
				}

				// Otherwise a copy of the prefab is spawned. A non-stackable copy always gets
				// stack size 1, so a count of 3 still yields one item.
				var itemGo = Instantiate (itemCount.itemPrefab) as GameObject;
				item = itemGo.GetComponent<Item> ();
				if (item.isStackable) {
						item.stackSize = itemCount.count;
				} else {
						item.stackSize = 1;
				}
				return AddItem (item);
		}
	
		public bool AddItems (IEnumerable<ItemCount> items)
		{
				bool success = true;
				foreach (var item in items) {
						if (!AddItem (item)) {
								success = false;
						}
				}
				return success;
		}

		public bool RemoveItem (Item item)
		{
				// Inactive containers are searched first and the active one last, and the search
				// stops at the first container that reports a removal.
				foreach (var container in inactiveContainers) {
						if (container.RemoveItem (item)) {
								OnUpdateInventory.Notify ();	
								return true;
						}
				}
			
				if (activeItemContainer.RemoveItem (item)) {
						OnUpdateInventory.Notify ();
						return true;
				}
			
				return false;
		}
	
		public bool RemoveItem (Item item, int count)
		{
				foreach (var container in inactiveContainers) {
						if (container.RemoveItem (item, count)) {
								OnUpdateInventory.Notify ();	
								return true;
						}
				}

				if (activeItemContainer.RemoveItem (item, count)) {
						OnUpdateInventory.Notify ();
						return true;
				}

				return false;
		}
	
		/// <summary>
		/// Destroy an item. DOES NOT ACTIVATE DESTROYED MESSAGE. 
		/// Instantiate a new same item and use MoveToActive to use DestroyedMessage.
		/// </summary>
		public bool DestroyItem (Item item, int count)
		{
				// A stackable item only loses count from its stack. A non-stackable item ignores
				// count: it is removed, and its object is destroyed only if the removal succeeded.
				if (item.isStackable) {
						return RemoveItem (item, count);
				}
			
				if (RemoveItem (item)) {
						Destroy (item.gameObject);
						return true;
				}
			
				return false;
		}

		public bool DestroyItems (ItemCount[] itemCounts)
		{
				// This runs in two passes. The first checks every requirement before anything is
				// touched, so any shortfall returns false with nothing destroyed. For example,
				// needing 3 of an item while holding 2 fails the whole call.
				Item[] items = new Item[itemCounts.Length];

				for (int i = 0; i < itemCounts.Length; i++) {
						Item item = GetItemByPrefab (itemCounts [i].itemPrefab);
						if (item && item.stackSize >= itemCounts [i].count) {
								items [i] = item;
						} else {
								return false;
						}
				}

				// The destroy pass only runs after every entry has passed the check above.
				for (int i = 0; i < itemCounts.Length; i++) {
						DestroyItem (items [i], itemCounts [i].count);
				}

				return true;
		}

		public bool ContainsItem (Item item)
		{
				// Membership is checked by object reference, not by ID.
				foreach (var container in inactiveContainers) {
						if (container.items.Contains (item)) {
								return true;
						}
				}

				if (activeItemContainer.items.Contains (item)) {
						return true;
				}
				return false;
		}

		public void MoveToActive (Item item)
		{
				// Items that cannot be activated stay where they are.
				if (!item.canActivate) {
						return;
				}

				// The order matters. The item leaves the inactive item container, an active item
				// sharing a tag moves back to inactive to free its slot, and only then is the item
				// added and activated.
				inactiveItemContainer.RemoveItem (item);
				DeactivateItemWithSameFlags (item);
				activeItemContainer.AddItem (item);
				item.Activate ();
				OnUpdateInventory.Notify ();
		}

		public void MoveToInactive (Item item)
		{
				// If the inactive container refuses the item, it is forced back into the active
				// container and stays active, with no notification.
				activeItemContainer.RemoveItem (item);
				if (!inactiveItemContainer.AddItem (item)) {
						activeItemContainer.ForceAddItem (item);
						return;
				}
				item.Deactivate ();
				OnUpdateInventory.Notify ();
		}

		public void ToggleItemActivation (Item item)
		{
				if (item.isActive) {
						MoveToInactive (item);
				} else {
						MoveToActive (item);	
				}
		}

		/// <summary>
		/// Changes the state of being selectable for all items in the container
		/// </summary>
		public void SetAllSelectableState (bool state)
		{
				// Only inactiveItemContainer is affected, not the other entries in
				// inactiveContainers.
				inactiveItemContainer.SetAllSelectableState (state);
		}

		public Item[] GetSelectedItems ()
		{
				return inactiveItemContainer.GetSelected ();
		}

		public Item GetItemWithID (int id)
		{
				// The search uses the same order as elsewhere, inactive containers before the
				// active one. It returns the first match, or null when nothing holds the ID.
				foreach (var container in inactiveContainers) {
						var item = container.GetItemWithID (id);
						if (item) {
								return item;
						}
				}

				var itemOrNull = activeItemContainer.GetItemWithID (id);
				if (itemOrNull) {
						return itemOrNull;
				}

				return null;
		}

		public Item GetItemByPrefab (GameObject prefab)
		{
				// The prefab's ID is matched, so any held instance of that prefab counts. The
				// result is null when the prefab has no Item component.
				var item = prefab.GetComponent<Item> ();
				if (item) {
						return GetItemWithID (item.id);
				} 
				return null;
		}

		public ItemContainer GetActiveItemContainer ()
		{
				return activeItemContainer;
		}

		public ItemContainer GetInactiveItemContainer ()
		{
				return inactiveItemContainer;
		}

		public void SetTempTransferContainer (ItemContainer target)
		{
				// Every entry of inactiveContainers gets the same target, and activeItemContainer
				// is left alone.
				foreach (var container in inactiveContainers) {
						container.tempTransferContainer = target;
				}
		}

		public List<Item> GetItems (IEnumerable<ItemCount> itemCounts)
		{
				// Nothing is removed here, it only collects the matching held items. It returns
				// null as soon as one prefab is not held or a stackable stack is too small. For
				// example, needing 5 of something while holding 4 gives null.
				var itemsToDestroy = new List<Item> ();
				foreach (var itemCount in itemCounts) {
						var item = GetItemByPrefab (itemCount.itemPrefab);
						if (item) {
								if (item.isStackable && item.stackSize < itemCount.count) {
										return null;
								}
								itemsToDestroy.Add (item);
						} else {
								return null;
						}
				}
				return itemsToDestroy;
		}

		void Awake ()
		{
				// Because instance is set in Awake, other components can use it from their Start
				// onward.
				instance = this;
		}
	
		/// <summary>
		/// Unlike the container's version, this moves only the first active item that shares a tag,
		/// and it moves it through MoveToInactive.
		/// </summary>
		void DeactivateItemWithSameFlags (Item item)
		{
				Item[] items = activeItemContainer.items.ToArray ();
				foreach (Item activeItem in items) {
						if (activeItem.SharesTag (item)) {
								MoveToInactive (activeItem);
								break;
						}
				}
		}

		public int money {
				get {
						var item = GetItemWithID (58);
						if (item) {
								return item.stackSize;
						}
						// The getter returns 0 when no item with that ID is held.
						return 0;
				}
				set {
						var item = GetItemWithID (58);
						if (item) {
								// The setter applies the difference to the existing stack. For
								// example, holding 100 and setting 70 passes -30. It then saves
								// the inactive item container directly.
								item.ModifyStackSize (value - money);
								SaveMaster.Save (inactiveItemContainer);
						} else if (moneyPrefab) {
								// With no money item yet, a copy of moneyPrefab is spawned with
								// value as its stack and added like any other item.
								var moneyObject = Instantiate (moneyPrefab) as GameObject;
								var moneyItem = moneyObject.GetComponent<Item> ();
								if (moneyItem) {
										if (moneyItem.isStackable) {
												moneyItem.stackSize = value;
												AddItem (moneyItem);
										} else {
												Debug.LogError ("Invalid money prefab. Must be stackable", this);
										}
								} else {
										Debug.LogError ("invalide money prefab", this);
								}
						} else {
								Debug.LogError ("No money prefab assigned", this);
						}
				}
		}
}
