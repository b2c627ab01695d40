using UnityEngine;


/// <summary>
/// Accepts only items with a click effect. Saving and loading come from SavableItemContainer.
/// </summary>
public class ClickEffectItemContainer : SavableItemContainer
{
	public override bool CanAddItem (Item item)
	{
		if (item.hasClickEffect) {
			return true;
		}
		return false;
	}
}
