using UnityEngine;

/// <summary>
/// Accepts any item that can be activated, with no further checks.
/// </summary>
public class EquipableItemContainer : SavableItemContainer {
		public override bool CanAddItem (Item item)
		{
				if (item.canActivate) {
						return true;
				}
				return false;
		}
}
