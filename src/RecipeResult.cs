/*
 * Once its base power check passes, this node instantiates the chosen prefab as the pass object's
 * rootItem, sets its stack size, shows a crafted message and adds it to the pass object's
 * container. Without a container, or when the prefab lacks an Item, the new object is destroyed
 * and the node fails. GetItemPrefab is the hook that subclasses override.
 */
using UnityEngine;

public class RecipeResult : CraftingTreeNode {
  public GameObject itemPrefab;
  public int stackSize = 1;

  public override bool OnSufficientPower (CraftingTreePassObject passObject)
  {
    if (!base.OnSufficientPower(passObject)) {
      return false;
    }
    passObject.rootItem = Instantiate(GetItemPrefab()) as GameObject;
    var item = passObject.rootItem.GetComponent< Item >();
    if (passObject.itemContainer && item) {
      item.stackSize = stackSize;
      ShowInfoText(item);
      passObject.itemContainer.AddItem(item);
      return true;
    }
    Destroy(passObject.rootItem);

    return false;
  }

  protected virtual GameObject GetItemPrefab() {
    return itemPrefab;
  }

  void ShowInfoText(Item item) {
    // A stack of 3 reads "3 <title> crafted"; a single item omits the count.
    if (item.stackSize > 1) {
      GUIMaster.ShowInfoText(item.stackSize + " " + item.title + " crafted");
    }
    else {
      GUIMaster.ShowInfoText(item.title + " crafted");
    }
  }
}
