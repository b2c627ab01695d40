/*
 * Activates or deactivates the linked GameObject to match the window's open state each time that
 * state changes.
 */
using UnityEngine;

[RequireComponent(typeof(GUIWindow))]
public class TieNewGUIToWindow : MonoBehaviour
{
	public GameObject newGUIGO;
	
	void Start()
	{
		GetComponent<GUIWindow>().openStateChangedEvent += OnOpenStateChanged;
	}
	
	void OnOpenStateChanged(bool newState)
	{
		if(newGUIGO)
		{
			newGUIGO.SetActive(newState);	
		}
	}
}
