/*
 * Saves a container's contents in PlayerPrefs under keys built from the save prefix plus
 * SavePrefixTag. These are a Count key, then ID, StackSize and HotKey for each index. The
 * container registers with SaveMaster in Awake. OnLoad clears the container, rebuilds its items
 * from prefabs and adds them one frame later in LateLoad. Only after that does it hook
 * SaveOnUpdateContainer, so that later content or stack changes save automatically. A container
 * that is never loaded never gets these handlers. OnDeleteSave removes the keys that OnSave
 * writes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SavableItemContainer : ItemContainer, ISavable
{
	public Transform
		initialItemsFolder;
	/// <summary>
	/// This must differ between containers that share a save prefix, or their keys collide.
	/// </summary>
	public string SavePrefixTag = "ItemContainer001";

	List<Item> _itemsToAdd = new List<Item> ();

	public virtual void OnSave (string saveStringPrefix)
	{
		// For example, the prefix Slot1 with the default tag gives the key
		// Slot1ItemContainer001Count, and Slot1ItemContainer0013ID for index 3.
		string prefix = saveStringPrefix + SavePrefixTag;
		int itemCount = items.Count;

		PlayerPrefs.SetInt (prefix + "Count", itemCount);
		for (int i = 0; i < itemCount; i++) {
			// Each item is written in its own try block, so one failure is logged and the
			// remaining items are still saved.
			try {
				PlayerPrefs.SetInt (prefix + i + "ID", items [i].id);
				PlayerPrefs.SetInt (prefix + i + "StackSize", items [i].stackSize);
				PlayerPrefs.SetInt (prefix + i + "HotKey", items [i].hotButtonNumber);
				// Components on the item receive the raw save prefix plus the index, without
				// SavePrefixTag.
				items [i].BroadcastMessage ("OnInventorySave", saveStringPrefix + i.ToString (), SendMessageOptions.DontRequireReceiver);
			} catch (Exception e) {
				Debug.LogException (e, this);
			}
		}
	}

	public virtual void OnLoad (string saveStringPrefix)
	{
		// Auto-save is unhooked first, so clearing and reloading below do not trigger saves.
		onUpdateContainer.Unregister (SaveOnUpdateContainer);
		changeStackSizeEvent -= SaveOnUpdateContainer;
		// Items currently held are removed and destroyed before the saved ones are rebuilt.
		var itemsToRemove = RemoveAll ();
		foreach (var item in itemsToRemove) {
			Destroy (item.gameObject);
		}

		PrefabRefTable refTable = SaveMaster.instance.itemReferenceTable;
		var prefix = saveStringPrefix + SavePrefixTag;
		// The list is cleared on each load and then handed to LateLoad.
		_itemsToAdd.Clear ();
		if (PlayerPrefs.HasKey (prefix + "Count")) {
			int totalItems = (PlayerPrefs.GetInt (prefix + "Count"));			
			for (int i = 0; i < totalItems; i++) {
				// Indices without an ID key are skipped, so gaps in the saved range are tolerated.
				if (!PlayerPrefs.HasKey (prefix + i + "ID"))
					continue;
				int itemPrefabID = (PlayerPrefs.GetInt (prefix + i + "ID"));
				int stackSize = (PlayerPrefs.GetInt (prefix + i + "StackSize"));
				// The hotkey is -1 when the saved data has no HotKey key.
				int hotkey = -1;
				if (PlayerPrefs.HasKey (prefix + i + "HotKey")) {
					hotkey = (PlayerPrefs.GetInt (prefix + i + "HotKey"));
				}

				GameObject prefab = refTable.GetPrefab (itemPrefabID);
				// A saved ID with no prefab in the reference table is skipped without a message.
				if (prefab) {
					GameObject itemGO = (GameObject)Instantiate (prefab);
					Item item = itemGO.GetComponent<Item> ();
					// A non-stackable item keeps the stack size its prefab has.
					if (item.isStackable)
						item.stackSize = stackSize;
					HotkeyMaster.AddBinding (item, hotkey);
					_itemsToAdd.Add (item);
					itemGO.BroadcastMessage ("OnInventoryLoad", saveStringPrefix + i.ToString (), SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		StartCoroutine (LateLoad (_itemsToAdd));
	}

	System.Collections.IEnumerator LateLoad (IEnumerable<Item> itemsToAdd)
	{
		yield return null;
		foreach (Item item in itemsToAdd) {
			// An item destroyed during the one-frame wait compares equal to null in Unity, so it
			// is reported and skipped.
			if (item == null) {
				print (name + " is about to add a null item!!!!");
			} else {
				ForceAddItem (item);
			}
		}
		// Auto-save is hooked only after the loaded items are back in, so adding them does not
		// cause a save.
		onUpdateContainer.Register (SaveOnUpdateContainer);
		changeStackSizeEvent += SaveOnUpdateContainer;
	}

	public virtual void OnDeleteSave (string prefix)
	{
		var myPrefix = prefix + SavePrefixTag;
		// No Count key means this container has nothing saved under that prefix.
		if (!PlayerPrefs.HasKey (myPrefix + "Count"))
			return;
		int totalItems = (PlayerPrefs.GetInt (myPrefix + "Count"));			
		for (int i = 0; i < totalItems; i++) {
			if (!PlayerPrefs.HasKey (myPrefix + i + "ID"))
				continue;
			PlayerPrefs.DeleteKey (myPrefix + i + "ID");
			PlayerPrefs.DeleteKey (myPrefix + i + "StackSize");
			PlayerPrefs.DeleteKey (myPrefix + i + "HotKey");

		}
		PlayerPrefs.DeleteKey (myPrefix + "Count");
	}

	protected override void Awake ()
	{
		base.Awake ();
		// Registration happens in Awake, so the container is known to SaveMaster before any Start
		// runs.
		SaveMaster.RegisterSavable (this);
	}

	protected void SaveOnUpdateContainer ()
	{
		SaveMaster.Save (this);
	}
}
