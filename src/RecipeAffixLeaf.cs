/*
 * Once its base power check passes, the leaf adds its non-empty prefix and suffix to the crafted
 * root item, replaces the title if set, and rebuilds the full title. DoesBetterLeafExist reports
 * whether a sibling leaf with the same power tag has a higher minimum that the passed power still
 * reaches.
 */
using UnityEngine;

public class RecipeAffixLeaf : CraftingTreeNode {
  public string title;
  public string prefix;
  public string suffix;

  public override bool OnSufficientPower (CraftingTreePassObject passObject)
  {
    if (!base.OnSufficientPower(passObject)) {
      return false;
    }
    ModifyItemName(passObject);
    return true;
  }
	
  bool DoesBetterLeafExist(CraftingTreePassObject passObject)
  {
    RecipeAffixLeaf[] leaves = this.GetBrotherComponents< RecipeAffixLeaf >();
    foreach(var leaf in leaves){
      if(leaf.minimumPower.tag == minimumPower.tag) {
        int power = passObject.GetPower(this);
        // For example, with power 7, a sibling needing 6 beats this leaf's 4, but one needing 8
        // does not.
        if(leaf.minimumPower.power > minimumPower.power && leaf.minimumPower.power <= power) {
          return true;
        }
      }
    }
    return false;
  }
	
	void ModifyItemName(CraftingTreePassObject passObject)
	{
		// Expects rootItem to be set earlier in the pass, as RecipeResult.OnSufficientPower does.
		Item item = passObject.rootItem.GetComponent<Item>();
		if(item) {
      if (prefix != string.Empty) {
        item.prefixes.Add(prefix);
      }
      if (suffix != string.Empty) {
        item.suffixes.Add(suffix);
      }
      if (title != string.Empty) {
        item.title = title;
      }
		}
    item.RecalculateFullTitle();
	}
}
