/*
 * Fires the inherited SparkAction each time the Item on this object raises its added-to-inventory
 * event; it subscribes at Start.
 */
using UnityEngine;

[RequireComponent(typeof(Item))]
public class SparkActionOnAddToInventory : ActionSparker
{
	protected override void Start()
	{
		base.Start();

		GetComponent<Item>().addedToInventoryEvent += OnAddToInventory;
	}

	private void OnAddToInventory()
	{
		SparkAction();
	}


}
