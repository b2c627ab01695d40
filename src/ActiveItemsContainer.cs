/*
 * Holds the equipped items. CanAddItem admits only items that can be activated, and it refuses
 * main-hand items while the player is in water. Before an item goes in, OnPreAddItem moves out any
 * equipped item that shares a tag with it, plays the equip sound and activates it. OnRemoveItem
 * deactivates the item. Start caches PlayerSwim and subscribes to two events, entering water and a
 * long interaction, and both move the main-hand item out through TransferItem. LateLoad waits a
 * frame, then re-adds loaded items, falling back to the inactive container.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ActiveItemsContainer : SavableItemContainer
{
		public AudioClip equipSound;
		PlayerSwim _playerSwim;
		public override bool CanAddItem (Item item)
		{
				if (item.canActivate) {
						// _playerSwim is only assigned in Start, so this check relies on Start
						// having run before any main-hand item is offered.
						if (item.HasTag (ItemTag.MainHand) && _playerSwim.inWater) {
								GUIMaster.instance.AddInfoText ("Can't equip that while swimming");
								return false;
						}

						return true;
				}
				return false;
		}

		protected override void Start ()
		{
				base.Start ();
				_playerSwim = Player.instance.transform.GetComponent<PlayerSwim> ();
				_playerSwim.swimStateChangedEvent += OnSwimStateChange;
				PlayerWorldInteraction.longInteractEvent += UnequipMainhand;
		}

		protected override void OnDestroy ()
		{
				base.OnDestroy ();
				PlayerWorldInteraction.longInteractEvent -= UnequipMainhand;
		}

		protected override void OnPreAddItem (Item item)
		{
				// A stackable item whose ID is already held merges into that stack, so nothing is
				// swapped out, no sound plays and nothing is activated again.
				if (item.isStackable && GetItemWithID (item.id)) {
						return;
				}

				DeactivateItemWithSameFlags (item);
				if (equipSound) {
						SoundMaster.PlayQuick (equipSound);
				}
				item.Activate ();
		}

		protected override void OnRemoveItem (Item item)
		{
				item.Deactivate ();
		}

		void DeactivateItemWithSameFlags (Item item)
		{
				// The loop runs over a snapshot, so it is unaffected when TransferItem takes
				// entries out of items. Every matching item is moved, not only the first.
				Item[] items = this.items.ToArray ();
				foreach (Item equippedItem in items) {
						if (equippedItem.SharesTag (item)) {
								TransferItem (equippedItem);
						}
				}
		}

		System.Collections.IEnumerator LateLoad (IEnumerable<Item> itemsToAdd)
		{
				// The coroutine's first step is yielding null, so the adds happen one frame after
				// it starts.
				yield return null;
				foreach (Item item in itemsToAdd) {
						if (!AddItem (item) && !Inventory.instance.inactiveItemContainer.AddItem (item)) {
								Debug.LogError ("Unable to add loaded item " + item.name);
								// An item that neither this container nor the inactive one accepts
								// is destroyed, so it does not linger in the scene.
								Destroy (item.gameObject);
						}
				}
		}

		void OnSwimStateChange (bool swimState)
		{
				// Unlike a long interaction, water takes even an item tagged CanHoldOnLongInteraction.
				var mainHand = GetItemWithTag (ItemTag.MainHand);
				if (swimState && mainHand) {
						TransferItem (mainHand);
				}
		}

		void UnequipMainhand ()
		{
				var mainHand = GetItemWithTag (ItemTag.MainHand);
				if (mainHand) {
						// A long interaction spares items carrying this meta tag.
						if (mainHand.metaTags.Contains ("CanHoldOnLongInteraction")) {
								return;
						}
						TransferItem (mainHand);
				}
		}
}
