/*
 * At start, closes the attached GUIWindow whenever the mouse locks and opens it whenever the mouse
 * unlocks; does nothing if there is no window.
 */
using UnityEngine;

public class TieGUIWindowToMouselock : MonoBehaviour 
{
	private void Start()
	{
		GUIWindow window = GetComponent<GUIWindow>();

		if(!window)
		{
			return;
		}

		MouseMaster.instance.lockEvent += window.Close;
		MouseMaster.instance.unlockEvent += window.Open;
	}
}
