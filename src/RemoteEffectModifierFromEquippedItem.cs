/*
 * Forwards an effect to equipped items: it picks the active-container items that carry every
 * required meta tag, then runs each item's child modifiers on the effect.
 */
using UnityEngine;
using System.Collections.Generic;

public class RemoteEffectModifierFromEquippedItem : EffectModifier
{
	public string[] requiredMetaTags;

	public override void ModifyEffect(Effect effect)
	{
		List<Item> validItems = GetEquippedItemsWithTags();
		foreach(Item item in validItems)
		{
			EffectModifier[] effectModifiers = item.transform.GetComponentsInImmediateChildren<EffectModifier>();
			foreach (EffectModifier effectModifier in effectModifiers)
			{
				effectModifier.ModifyEffect(effect);
			}

		}
	}

	private List<Item> GetEquippedItemsWithTags()
	{
		List<Item> allItems = Inventory.instance.activeItemContainer.items;
		List<Item> validItems = new List<Item>();

		foreach (Item item in allItems)
		{
			bool validItem = true;

			// Check meta tags. ALL MUST MATCH.
			foreach (string desiredTag in requiredMetaTags)
			{
				// A single missing tag rejects the item; for example, requiring fire and rare
				// rejects an item tagged only fire, and an empty requiredMetaTags list lets every
				// item through.
				if (!item.metaTags.Contains(desiredTag))
				{
					validItem = false;
					break;
				}
			}

			if (validItem)
			{
				validItems.Add(item);
			}
		}

		return validItems;
	}
}
