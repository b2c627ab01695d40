/*
 * On start, gives the assigned container every Item on this object and its children, and does
 * nothing if no container is set.
 */
using UnityEngine;

public class AddChildItemsToContainer : MonoBehaviour {

	public ItemContainer ic;
	
	Item lastItem;

	void Start () {
	
		if (!ic)
		{
			return;
		}
	
		Item[] items = GetComponentsInChildren<Item>();
		
		foreach (Item item in items)
		{
			
			ic.AddItem(item);
		
			if (!lastItem)
			{
				lastItem = item;
			}
		}
	}
}
