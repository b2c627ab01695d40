/*
 * Adds no behaviour of its own. It gives Inventory.inactiveItemContainer its own
 * SavableItemContainer type.
 */
using UnityEngine;

public class InactiveItemsContainer : SavableItemContainer
{

}
