/*
 * As an action, removes the listed items and returns DestroyItems' result. As a condition, it
 * passes unless isCondition is set, in which case it passes only when GetItems returns a list
 * rather than null.
 */
using UnityEngine;
using System.Collections.Generic;

public class RemovePlayerItemsAction : Condition, IAction {
	public bool isCondition;
	public ItemCount[] items;

	public bool DoAction(object o) {
		return Inventory.instance.DestroyItems(items);
	}

	public override bool OnCheckCondition(object o) {
		if(!isCondition) {
			return true;
		}

		List<Item> itemObjects = Inventory.instance.GetItems(items);
		if(itemObjects == null) {
			return false;
		}

		return true;
	}
}
