/*
 * Options window that refreshes its contents on open before running the base window's open logic,
 * and otherwise defers to the base window.
 */
using UnityEngine;

public class GameOptionsWindow : EscapableGUIWindow
{		
	protected override void OnOpen()
	{
		RefreshGUI();
		base.OnOpen();
	}
	
	void RefreshGUI()
	{
		
	}
	

	protected override void OnClose()
	{
		base.OnClose();
	}
	
	protected override void OnStart()
	{
		base.OnStart();
		
	}
}
