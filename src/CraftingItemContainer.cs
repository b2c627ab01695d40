/*
 * A saved item container for crafting. It accepts only crafting ingredients or items tagged
 * JustCrafted, and it strips that tag when an item is removed. On load it rebuilds saved stacks
 * from PlayerPrefs and tags each one JustCrafted.
 */
using UnityEngine;
using System.Collections.Generic;

// an item container that contains items. duh
public class CraftingItemContainer : SavableItemContainer {
  public override bool CanAddItem(Item item)
	{
    if (item.GetComponent< CraftingItem >()) {
			return true;
		}
    // Crafted results with no CraftingItem get in only through this tag.
    if(item.tags.Contains(ItemTag.JustCrafted)) {
      return true;
    }

		GUIMaster.ShowInfoText("There is nothing to craft with that item");
		return false;
	}

  public override bool RemoveItem (Item item)
	{
    // The tag is cleared before removal, so the item no longer counts as fresh output once it
    // leaves.
    item.tags.Remove(ItemTag.JustCrafted);
    return base.RemoveItem(item);
  }

  public override void OnLoad(string saveStringPrefix)
  {
    PrefabRefTable referenceTable = SaveMaster.instance.itemReferenceTable;
    string prefix = saveStringPrefix + SavePrefixTag;
    // Keys are prefix+"Count", then per index prefix+i+"ID" and prefix+i+"StackSize"; index 2, for
    // example, reads prefix+"2ID".
    int stackCount = PlayerPrefs.GetInt(prefix + "Count");
    for(int i = 0; i < stackCount; i++) {
      string idFlag = prefix + i + "ID";
      if(PlayerPrefs.HasKey(idFlag)) {
        int id = PlayerPrefs.GetInt(idFlag);
        int size = PlayerPrefs.GetInt(prefix + i + "StackSize");
        GameObject itemPrefab = referenceTable.GetPrefab(id);
        // IDs that the reference table cannot resolve are skipped, and their stacks are not
        // restored.
        if(itemPrefab) {
          GameObject itemObject = Instantiate(itemPrefab) as GameObject;
          Item item = itemObject.GetComponent< Item >();
          item.stackSize = size;
          // Tagged before AddItem so a loaded result meets CanAddItem's rule even without a
          // CraftingItem.
          item.tags.Add(ItemTag.JustCrafted);
          AddItem(item);
        }
      }
    }
  }
}
