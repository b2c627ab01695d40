/*
 * Shows or hides the HUD elements on the ToggleHUD input, while the showWhenShown GUI forces them
 * visible whenever it is drawn. hudDrawState keeps the user's choice, so closing that GUI restores
 * a HUD the user had hidden.
 */
using UnityEngine;

public class ToggleHUD : MonoBehaviour
{
	public GUIObject[] hudElements;

	public GUITexture[] hudElements2;

	public GUIObject showWhenShown;
	
	private bool hudDrawState = true;
	
	void Start ()
	{
		InputMaster.Register(InputActionType.ToggleHUD, OnToggleHUD);
		
		showWhenShown.drawStateChangeEvent += OnShowWhenShownGUIOpen;
	}
	
	void OnToggleHUD()
	{		
		hudDrawState = !hudDrawState;
		if(!hudDrawState)
		{
			if(!showWhenShown.appearance.draw) //don't draw hud stuff if allwaysshow gui is open
			{
				SetDrawState(false);
			}
		}
		else
		{
			SetDrawState(true);
		}
	}
	
	void OnShowWhenShownGUIOpen(bool shown)
	{
		if(shown)
		{	
			SetDrawState(true);
		}
		else if(!hudDrawState) 
		{
			SetDrawState(false);
		}
	}
	
	void SetDrawState(bool drawState)
	{
		foreach(GUIObject element in hudElements)
		{
			element.appearance.draw = drawState;
		}
		foreach(GUITexture gt in hudElements2)
		{
			gt.enabled = drawState;
		}
	}
}
