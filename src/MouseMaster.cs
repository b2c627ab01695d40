using UnityEngine;
using System;

/// <summary>
/// Locks the mouse for looking around and unlocks it for the GUI. The lock and unlock events fire
/// only when the state really changes. The statics work without an instance.
/// </summary>
public class MouseMaster : MonoBehaviour
{
	public static MouseMaster instance;

	/// <summary>
	/// Shown at the centre of the screen while the player looks at something to interact with.
	/// </summary>
	public GUIObject interactCursor;

	public event Action lockEvent;
	public event Action unlockEvent;

	static bool _locked;

	public static bool isLocked
	{
		get { return _locked; }
	}

	public static void LockMouse()
	{
		Screen.lockCursor = true;
		Screen.showCursor = false;
		SetMouseLook(true);
		if(_locked)
		{
			return;
		}
		_locked = true;
		if(instance && instance.lockEvent != null)
		{
			instance.lockEvent();
		}
	}

	public static void UnlockMouse()
	{
		Screen.lockCursor = false;
		Screen.showCursor = true;
		SetMouseLook(false);
		if(!_locked)
		{
			return;
		}
		_locked = false;
		if(instance && instance.unlockEvent != null)
		{
			instance.unlockEvent();
		}
	}

	/// <summary>
	/// Stops the mouse from turning the view, while the cursor stays locked.
	/// </summary>
	public static void LockMouseLook()
	{
		SetMouseLook(false);
	}

	public static void UnlockMouseLook()
	{
		SetMouseLook(true);
	}

	static void SetMouseLook(bool lookEnabled)
	{
		foreach(MouseLook look in FindObjectsOfType<MouseLook>())
		{
			look.enabled = lookEnabled;
		}
	}

	public static void ShowInteractCursor(bool show)
	{
		if(instance && instance.interactCursor)
		{
			if(show)
			{
				instance.interactCursor.Show();
			}
			else
			{
				instance.interactCursor.Hide();
			}
		}
	}

	/// <summary>
	/// A scene starts with the mouse locked for looking around; UnlockMouseOnStart frees it where a
	/// scene needs the pointer from the start.
	/// </summary>
	void Awake()
	{
		instance = this;
		LockMouse();
	}
}
