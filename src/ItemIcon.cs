using UnityEngine;

/// <summary>
/// The icon of one item in an ItemContainerGUI. A click interacts with the item; while the mouse is
/// over the icon, HotkeyMaster knows the item so a hotkey press binds it. Stackable items show their
/// stack size.
/// </summary>
public class ItemIcon : GUIObject
{
	public Item associatedItem;

	bool _mouseOver;
	Item _countedItem;

	/// <summary>
	/// The same as a click on the icon.
	/// </summary>
	public void Press()
	{
		if(associatedItem)
		{
			associatedItem.Interact();
		}
	}

	protected override void OnLeftMouseUp()
	{
		Press();
	}

	// The icon shows with its container's GUI, and lies at its place within it.
	GUIObject slots
	{
		get { return transform.parent ? transform.parent.GetComponent<GUIObject>() : null; }
	}

	protected override void OnAwake()
	{
		base.OnAwake();
		if(slots)
		{
			appearance.draw = slots.appearance.draw;
		}
	}

	protected override void OnStart()
	{
		base.OnStart();
		if(slots)
		{
			position.pixelInset.x += slots.screenRect.x;
			position.pixelInset.y += slots.screenRect.y;
		}
		if(associatedItem)
		{
			_countedItem = associatedItem;
			_countedItem.onStackCountChange.Register(UpdateCountText);
			UpdateCountText();
		}
	}

	void UpdateCountText()
	{
		if(_countedItem && _countedItem.isStackable)
		{
			text.text = _countedItem.stackSize.ToString();
		}
		else
		{
			text.text = string.Empty;
		}
	}

	void Update()
	{
		// GUI rectangles count from the top of the screen, the mouse from the bottom.
		Vector3 mouse = Input.mousePosition;
		bool over = appearance.draw && screenRect.Contains(new Vector2(mouse.x, Screen.height - mouse.y));
		if(over != _mouseOver)
		{
			SetMouseOver(over);
		}
	}

	void SetMouseOver(bool over)
	{
		_mouseOver = over;
		if(!HotkeyMaster.instance)
		{
			return;
		}
		if(over)
		{
			HotkeyMaster.OnMouseOverItem(associatedItem);
		}
		else
		{
			HotkeyMaster.OnMouseLeaveItem(associatedItem);
		}
	}

	void OnDestroy()
	{
		// Icons are rebuilt on every container change, so the hover ends with the icon.
		if(_mouseOver)
		{
			SetMouseOver(false);
		}
		if(_countedItem != null)
		{
			_countedItem.onStackCountChange.Unregister(UpdateCountText);
		}
	}
}
