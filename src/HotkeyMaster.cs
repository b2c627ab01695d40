using UnityEngine;

public class HotkeyMaster : MonoBehaviour {
	public ItemContainer[] validItemContainers;

	public static HotkeyMaster instance;
	/// <summary>
	/// Ten slots indexed 0..9; an item's hotButtonNumber is its slot, with -1 meaning unbound.
	/// </summary>
	HotkeyItemSet[] hotItems;
	
	public Item mousedOverItem;

	float _dpadVerticalLastVal;
	float _dpadHorizontalLastVal;
	/// <summary>
	/// Assumes instance is set; called before Awake it throws.
	/// </summary>
	public static void OnMouseOverItem(Item item) {
		instance.mousedOverItem = item;
	}
	public static void OnMouseLeaveItem(Item item) {
		if(instance.mousedOverItem == item) {
			instance.mousedOverItem = null;
		}
	}

	/**
	 * Public static Methods
	**/
	public static void RemoveBinding(Item item) {
		// The index is not range checked here, unlike in AddBinding.
		if(item.hotButtonNumber != -1) {
			instance.hotItems[item.hotButtonNumber].RemoveItem(item);
			item.hotButtonNumber = -1;
		}
	}

	public static void AddBinding(Item item, int hotButtonNum) {
		if(hotButtonNum == -1) { //-1 is (in essence) a null binding, so we have nothing to do
			return;
		}
		HotkeyItemSet slotItems = instance.hotItems[hotButtonNum];
		if(item) {
			if(item.hotButtonNumber != -1) {
				//if it's already bound, we need to check to see if it's bound to THIS hotButtonNum,
				//because if it is just remove it from our HotkeyButtons instance array and we're done,
				//since we just checked to see if it was bound to it, since this is an add to binding function it means that 
				//we clicked on an already bound item and are adding it to that button, in essence toggling
				if(item.hotButtonNumber == hotButtonNum) {
					slotItems.items.Remove(item);
					item.hotButtonNumber = -1;
					return;
				}
				else { //if the hotbutton is bound to something different remove it from the old binding
					// A stale out-of-range number is skipped instead of indexing past the array.
					if(item.hotButtonNumber < instance.hotItems.Length) { //if the item is bound in a valid way lol
						instance.hotItems[item.hotButtonNumber].items.Remove(item);
					}
				}
			}
			
			// The item ends up in exactly one slot, and its hotButtonNumber matches that slot.
			slotItems.items.Add(item);
			item.hotButtonNumber = hotButtonNum;
		}
	}

	/**
	 * Unity Functions
	**/
	void Awake() {
		instance = this;
		// Subscribes in Awake, so containers must exist then; there is no unsubscribe.
		foreach(ItemContainer container in validItemContainers) {
			container.transferItemToContainerEvent += OnTransferItemToContainer;
		}

		hotItems = new HotkeyItemSet[10];
		for(int i = 0 ; i < 10 ; i++) {
			hotItems[i] = new HotkeyItemSet();
		}
	}

	void Start() {
		InputMaster.Register(InputActionType.Hotbutton1, OnHotbutton1Pressed);
		InputMaster.Register(InputActionType.Hotbutton2, OnHotbutton2Pressed);
		InputMaster.Register(InputActionType.Hotbutton3, OnHotbutton3Pressed);
		InputMaster.Register(InputActionType.Hotbutton4, OnHotbutton4Pressed);
		InputMaster.Register(InputActionType.Hotbutton5, OnHotbutton5Pressed);
		InputMaster.Register(InputActionType.Hotbutton6, OnHotbutton6Pressed);
		InputMaster.Register(InputActionType.Hotbutton7, OnHotbutton7Pressed);
		InputMaster.Register(InputActionType.Hotbutton8, OnHotbutton8Pressed);
		InputMaster.Register(InputActionType.Hotbutton9, OnHotbutton9Pressed);
		InputMaster.Register(InputActionType.Hotbutton0, OnHotbutton0Pressed);
		InputMaster.Register(InputActionType.DPadVertical, KeyPressType.Axis, OnDPadVerticalPressed);
		InputMaster.Register(InputActionType.DPadHorizontal, KeyPressType.Axis, OnDPadHorizontalPressed);
	}

	void OnDPadVerticalPressed(float axisVal) {
		// Fires only when the axis crosses from rest or the opposite side, so holding the pad
		// triggers once; up maps to slot 1 and down to 3.
		if(axisVal > 0f && _dpadVerticalLastVal <= 0f) {
			OnHotbuttonPressed(1);
		}
		else if(axisVal < 0f && _dpadVerticalLastVal >= 0f) {
			OnHotbuttonPressed(3);
		}
		_dpadVerticalLastVal = axisVal;
	}

	void OnDPadHorizontalPressed(float axisVal) {
		// Same edge rule as vertical; right is slot 2, left is slot 4.
		if(axisVal > 0f && _dpadHorizontalLastVal <= 0f) {
			OnHotbuttonPressed(2);
		}
		else if(axisVal < 0f && _dpadHorizontalLastVal >= 0f) {
			OnHotbuttonPressed(4);
		}
		_dpadHorizontalLastVal = axisVal;
	}

	void OnHotbutton1Pressed() {
		OnHotbuttonPressed(1);
	}
	void OnHotbutton2Pressed() {
		OnHotbuttonPressed(2);
	}
	void OnHotbutton3Pressed() {
		OnHotbuttonPressed(3);
	}
	void OnHotbutton4Pressed() {
		OnHotbuttonPressed(4);
	}
	void OnHotbutton5Pressed() {
		OnHotbuttonPressed(5);
	}
	void OnHotbutton6Pressed() {
		OnHotbuttonPressed(6);
	}
	void OnHotbutton7Pressed() {
		OnHotbuttonPressed(7);
	}
	void OnHotbutton8Pressed() {
		OnHotbuttonPressed(8);
	}
	void OnHotbutton9Pressed() {
		OnHotbuttonPressed(9);
	}
	void OnHotbutton0Pressed() {
		OnHotbuttonPressed(0);
	}

	void OnHotbuttonPressed(int hotButtonNum) {
		HotkeyItemSet items = hotItems[hotButtonNum];
		// While hovering an item, a hotkey binds or toggles it instead of using the slot.
		if(mousedOverItem) {
			AddBinding(mousedOverItem, hotButtonNum);
			return;
		}

		// NextItem decides which of the slot's items is used; an empty result does nothing.
		Item item = items.NextItem();
		if(item) {
			item.Interact();
		}
		
	}

	/* Events */
	void OnTransferItemToContainer(Item item, ItemContainer container) {
		//don't do anything if the item isn't registered as a hotkeyed item
		if(item.hotButtonNumber == -1) {
			return;
		}

		//don't do anything if the transfer is to a valid container
		foreach (ItemContainer validContainer in validItemContainers) {
			// Moves between listed containers keep the binding; any other destination drops it.
			if(container == validContainer) {
				return;
			}
		}

		//if the item transfers to an invalid container that's our cue to remove it as being hotkeyed
		RemoveBinding(item);
	}

}
