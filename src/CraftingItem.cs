/*
 * Holds an ingredient's component tags and crafting powers. On Start, an object that also has an
 * Item sets itself as componentTags.specificItem.
 */
using UnityEngine;

public class CraftingItem : MonoBehaviour {
  public CraftingRecipeComponent componentTags = new CraftingRecipeComponent();
  public System.Collections.Generic.List< CraftingPower > craftingPowers = new System.Collections.Generic.List< CraftingPower >();

	public void Start ()
	{
    Item item = GetComponent< Item >();
    if (item) {
      componentTags.specificItem = gameObject;
    }
	}
}
