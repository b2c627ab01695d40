using UnityEngine;
using System;

/// <summary>
/// A GUIObject that opens and closes with the GUIObjects under it. Each real open or close moves
/// GUIMaster's open-window count, which unlocks and relocks the mouse.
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
		if(GUIMaster.instance)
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
		if(GUIMaster.instance)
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
		if(_isOpen && GUIMaster.instance)
		{
			GUIMaster.instance.openWindowCount--;
		}
	}
}
