/*
 * Shows a container's items as a grid of 32-pixel icons spaced 42 pixels apart, and rebuilds the
 * grid whenever the container reports a change. Assigning itemContainer moves the change
 * subscription from the old container to the new one and builds icons at once. GenerateIcons
 * destroys the old icons, creates one child icon object per item and lays them out in rows that
 * fit the window width. It then raises updateGUIEvent so listeners can react to the new grid
 * height.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemContainerGUI : GUIObject
{
	//	Use this member inside the editor, or always use the itemContainer property.
	public ItemContainer initialTargetContainer;
	private ItemContainer _itemContainer;
	List<ItemIcon> _itemIcons = new List<ItemIcon>();
	public event System.Action updateGUIEvent;

	public ItemContainer itemContainer
	{
		get	{ return _itemContainer; }
		set
		{
			// Unsubscribing first keeps the old container from rebuilding this grid after the
			// switch; assigning null leaves the existing icons in place.
			if(_itemContainer)	{ _itemContainer.onUpdateContainer.Unregister(GenerateIcons); }
			
			_itemContainer = value;
			if(value != null)
			{
				GenerateIcons();
				value.onUpdateContainer.Register(GenerateIcons);
			}
		}
	}

	public float itemColumnHeight
	{
		get
		{
			// Uses the same per-row count as PositionItemIcons, so the height matches the laid-out
			// grid.
			int iconsPerRow = Mathf.FloorToInt(position.pixelInset.width / 42.0f);
			if (iconsPerRow < 1)
				iconsPerRow = 1;
				
			int count = _itemIcons.Count;
			// This rounds up, so a partial last row counts as a whole one; for example, 5 icons at 2
			// per row gives 3 rows, which is 126.
			int rows = Mathf.CeilToInt( (float) count / iconsPerRow);
			return rows * 42;
		}
	}		

	protected override void OnAwake()
	{
		SetTargetContainer(initialTargetContainer);
	}

	//	Use this instead of setting the member for runtime.
	public void SetTargetContainer(ItemContainer targetContainer)
	{
		itemContainer = targetContainer;
	}
	
	private void GenerateIcons()
	{
		if(!itemContainer)
			Debug.LogError(name + "does not have an item container reference when trying to generate icons");

		ItemIcon[] allIcons = _itemIcons.ToArray();
		foreach(ItemIcon oldIcon in allIcons)
		{
			Destroy(oldIcon.gameObject);	
		}
		
		_itemIcons.Clear();
		
		foreach(Item item in _itemContainer.items)
		{
			GameObject iconGameObject = new GameObject(item.name);
			iconGameObject.transform.parent = transform;
			ItemIcon icon = iconGameObject.AddComponent<ItemIcon>();
			icon.associatedItem = item;

			_itemIcons.Add(icon);
				
			icon.position.ignoreTransformPosition = true;
			icon.appearance.texture = item.icon;
			icon.position.pixelInset.width = 32;
			icon.position.pixelInset.height = 32;
		}
		
		PositionItemIcons();
		
		if(updateGUIEvent != null)
		{
			updateGUIEvent();
		}
	}
	
	protected virtual void PositionItemIcons()
	{
		int iconsPerRow = Mathf.FloorToInt(position.pixelInset.width / 42.0f);
		if (iconsPerRow < 1)
			iconsPerRow = 1;
		
		int index = 0;
		foreach(ItemIcon icon in _itemIcons)
		{
			// Icons are placed row by row: with 2 icons per row, index 3 lands at x 1, y 1, which
			// is pixel offset (42, 42).
			int y = index / iconsPerRow;	
			int x = index % iconsPerRow;
			
			icon.position.pixelInset.x = x * 42;
			icon.position.pixelInset.y = y * 42;
			
			index++;
		}
	}
}
