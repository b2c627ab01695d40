using UnityEngine;
using System;

/// <summary>
/// A GUIObject that opens and closes with the GUIObjects under it. Each real open or close moves
/// GUIMaster's open-window count, which unlocks and relocks the mouse; a window tied to the mouse
/// lock follows the lock and is not counted.
/// </summary>
public class GUIWindow : GUIObject
{
	public event Action<bool> openStateChangedEvent;
	public event Action<GUIWindow> windowOpenedEvent;

	bool _isOpen;

	public bool isOpen
	{
		get { return _isOpen; }
	}

	bool holdsMouse
	{
		get { return GUIMaster.instance && !GetComponent<TieGUIWindowToMouselock>(); }
	}

	/// <summary>
	/// A window that is drawn when it starts counts as open; a closed one hides what is under it.
	/// </summary>
	protected override void Start()
	{
		base.Start();
		if(appearance.draw)
		{
			Open();
		}
		else
		{
			SetDrawn(false);
		}
	}

	public void Open()
	{
		if(_isOpen)
		{
			return;
		}
		_isOpen = true;
		SetDrawn(true);
		if(holdsMouse)
		{
			GUIMaster.instance.openWindowCount++;
		}
		OnOpen();
		if(openStateChangedEvent != null)
		{
			openStateChangedEvent(true);
		}
		if(windowOpenedEvent != null)
		{
			windowOpenedEvent(this);
		}
	}

	public void Close()
	{
		if(!_isOpen)
		{
			return;
		}
		_isOpen = false;
		SetDrawn(false);
		if(holdsMouse)
		{
			GUIMaster.instance.openWindowCount--;
		}
		OnClose();
		if(openStateChangedEvent != null)
		{
			openStateChangedEvent(false);
		}
	}

	public void Toggle()
	{
		if(_isOpen)
		{
			Close();
		}
		else
		{
			Open();
		}
	}

	protected virtual void OnOpen()
	{
	}

	protected virtual void OnClose()
	{
	}

	void OnDestroy()
	{
		if(_isOpen && holdsMouse)
		{
			GUIMaster.instance.openWindowCount--;
		}
	}
}
