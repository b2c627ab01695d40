/*
 * Each time the window opens, sends OnOptionsMenuUpdate to this object and all its children.
 */
using UnityEngine;

public class OptionsDialogNotifier : MonoBehaviour
{
	public void OnWindowOpen(GUIWindow window)
	{
		BroadcastMessage("OnOptionsMenuUpdate");
	}
	
	void Start()
	{
		gameObject.GetComponent<EscapableGUIWindow>().windowOpenedEvent += OnWindowOpen;
	}
}
