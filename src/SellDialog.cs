/*
 * Singleton sell dialog for an item held in the player's inventory or in the boat's container.
 * OpenDialog checks that the item can be sold, stores it and shows the dialog. Each sell button
 * calls SellItem, which removes items from their container and adds one coin item whose stack
 * equals the gold earned. The dialog hides when the mouse locks, when Cancel is pressed, or once
 * the item is fully sold.
 */
using UnityEngine;

public class SellDialog : GUIObject
{
	public AudioClip sellSound;	
	
	public GameObject coinPrefab;
	
	public GUIObject pricePerLabel;
	
	public GUIObject countLabel;
	
	public GUIObject icon;
	
	public GUIObject nameLabel;
	
	public GUIButton sell1Button;
	public GUIButton sell10Button;
	public GUIButton sellAllButton;
	public GUIButton CancelButton;
	
	private Item _currentItem;
	
	public static SellDialog instance;
	
	/// <summary>
	/// Relies on instance being set in OnAwake; an item found in neither container is ignored.
	/// </summary>
	public static void OpenDialog(Item item)
	{
		if( item && instance.CanSellItem(item) )
		{
			instance._currentItem = item;
			instance.UpdateLabels();
			instance.Show();
		}
	}
	
	protected override void OnAwake()
	{
		instance = this;
		base.OnAwake();
	}
	
	protected override void Start ()
	{
		base.Start();
		
		MouseMaster.instance.lockEvent += Hide;
		sell1Button.buttonPressedEvent += Sell1;
		sell10Button.buttonPressedEvent += Sell10;
		sellAllButton.buttonPressedEvent += SellAll;
		CancelButton.buttonPressedEvent += Hide;
	}
	
	void UpdateLabels()
	{
		if(_currentItem)
		{
			nameLabel.text.text = _currentItem.title;
			icon.appearance.texture = _currentItem.icon;
			// Non-stackable items always show a count of 1.
			countLabel.text.text = _currentItem.isStackable ? "Count: " + _currentItem.stackSize : "Count: 1";
			pricePerLabel.text.text = "Price Per: " + _currentItem.price;
		}	
	}
	
	void Sell1()
	{
		SellItem(1);
		UpdateLabels();		
	}
	
	void Sell10()
	{
		SellItem(10);
		UpdateLabels();		
	}
	
	void SellAll()
	{
		if(_currentItem)
		{
			SellItem(_currentItem.stackSize);
			UpdateLabels();
		}
	}
	
	void SellItem(int count)
	{
		if(_currentItem && CanSellItem(_currentItem))
		{
			ItemContainer container = _currentItem.itemContainer;
			if(!container)
			{
				return;
			}
			
			// Non-stackable items sell one at a time, and stackable counts are capped at the stack
			// size. Example: with a stack of 7 at price 4, Sell10 sells 7 for 28 gold and hides
			// the dialog.
			int soldCount = count;
			if(!_currentItem.isStackable)
			{
				soldCount = 1;
				
				SalvageableItem salvageBit = _currentItem.GetComponent<SalvageableItem>();
				// Salvageable items are salvaged instead of sold and give no gold.
				if(salvageBit)
				{
					salvageBit.Salvage();
					container.RemoveItem(_currentItem, 1);
					Hide();
					return;
				}
			}
			else if(soldCount > _currentItem.stackSize)
			{
				soldCount = _currentItem.stackSize;
			}
			
			int value = _currentItem.price * soldCount;
			
			// Hides before removal when nothing will be left to show.
			if(!_currentItem.isStackable || soldCount >= _currentItem.stackSize)
			{
				Hide();
			}
			
			container.RemoveItem(_currentItem, soldCount);
			
			if(coinPrefab)
			{
				// The gold arrives as a single coin item whose stack size equals the total value.
				GameObject go = (GameObject)GameObject.Instantiate(coinPrefab);
				Item coinItem = go.GetComponent<Item>();
				if(coinItem)
				{
					coinItem.stackSize = value;
					Inventory.instance.AddItem(coinItem);	
					
					if(sellSound)
					{
						SoundMaster.PlayQuick(sellSound);
					}
				}
			}	
			
			GUIMaster.ShowInfoText("Gained " + value + " gold");
		}	
	}
	
	/// <summary>
	/// An item can be sold only while it is in the player's inventory or in the boat's container.
	/// </summary>
	bool CanSellItem(Item item)
	{
		if(!item)
		{
			return false;
		}
		
		if(Inventory.instance.ContainsItem(item))
		{
			return true;
		}
		
		if(BoatWindow.instance.itemContainer.items.Contains(item))
		{
			return true;
		}
		
		return false;
	}
}
