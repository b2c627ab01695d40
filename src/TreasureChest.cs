/*
 * Fills an item container with instances of the contents prefabs when the scene starts.
 */
using UnityEngine;

public class TreasureChest : MonoBehaviour
{
	public GameObject[] contents;
	public ItemContainer itemContainer;
	
	void Start()
	{
		if (!itemContainer)
		{
			itemContainer = GetComponentInChildren<ItemContainer>();
		}
		
		foreach (var prefab in contents)
		{
			GameObject itemObject = Instantiate(prefab) as GameObject;
			Item item = itemObject.GetComponent<Item>();
			// Instances without an Item component are still created but are not added.
			if (item)
			{
				itemContainer.AddItem(item);
			}
		}
	}
}
