/*
 * Lets an item be placed on a spot and taken back. Placing removes one from the stack of the
 * inventory item matching itemPrefab and shows modelPrefab at placementSpot. Retrieving spawns a
 * new item into the inventory and removes the model.
 */
using UnityEngine;

public class ItemPlacementSpot : MonoBehaviour
{
	public GameObject itemPrefab;
	
	public GameObject modelPrefab;
	
	public Transform placementSpot;

	public bool playSound;
	
	public bool itemPlaced
	{
		get
		{
			// Unity's overloaded null check makes this false once the destroyed model is gone;
			// that is how the placed state clears.
			if(_model != null)
			{
				return true;
			}
			return false;
		}
	}
	
	private GameObject _model;
	
	private bool _itemPlaced;
	
	
	public void PlaceItem()
	{
		if(itemPlaced)
		{
			return;
		}
		
		Item item = Inventory.instance.GetItemByPrefab(itemPrefab);
		
		if(item)
		{
            // Takes one off the stack of the inventory item.
            item.ModifyStackSize(-1);
			AddItemModel();
		}
	}
	
	public void RetrieveItem()
	{
		if(!itemPlaced)
		{
			return;
		}
		
		GameObject itemObject = Instantiate(itemPrefab) as GameObject;
		
		Item item = itemObject.GetComponent<Item>();
		
		if(item)
		{
			Inventory.instance.AddItem(item);
        }
		
		RemoveItemModel();
		
	}
	
	/// <summary>
	/// Removes the model without returning anything to the inventory.
	/// </summary>
	public void RemoveItem()
	{
		RemoveItemModel();
	}
	
	private void AddItemModel()
	{
		if(!itemPlaced)
		{
			GameObject model = Instantiate(modelPrefab) as GameObject;

			// The model snaps to the spot's origin and orientation.
			model.transform.parent = placementSpot;
			model.transform.localPosition = Vector3.zero;
			model.transform.localRotation = Quaternion.identity;

			_model = model;

			if(playSound)
			{
				// The same clip on this object's AudioSource plays on both placing and removing.
				audio.Play();
			}
		}
	}
	
	private void RemoveItemModel()
	{	
		if(itemPlaced)
		{
			Destroy(_model);

			if(playSound)
			{
				audio.Play();
			}
		}
	}
	
}
