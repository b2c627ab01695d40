using UnityEngine;
using System;

/// <summary>
/// A clickable GUIObject. A press raises buttonPressedEvent, notifies onPressedObserver and sends
/// "OnButtonPressed" to its own GameObject, which is how the button action scripts are reached.
/// </summary>
public class GUIButton : GUIObject
{
	public event Action buttonPressedEvent;
	public Observer onPressedObserver = new Observer();

	public void Press()
	{
		if(buttonPressedEvent != null)
		{
			buttonPressedEvent();
		}
		onPressedObserver.Notify();
		SendMessage("OnButtonPressed", SendMessageOptions.DontRequireReceiver);
	}

	protected override void OnLeftMouseUp()
	{
		Press();
	}
}
