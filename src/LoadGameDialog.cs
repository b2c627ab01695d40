/*
 * Load dialog that lists the existing save slots as buttons and starts the main scene with the
 * chosen slot. Opening refreshes the buttons and subscribes to save deletion so the list redraws
 * while the dialog is visible, and closing unsubscribes again. Each button press stores its slot
 * index as the current save ID before the scene loads.
 */
using UnityEngine;

public class LoadGameDialog : EscapableGUIWindow
{
	public GUIButton[] saveButtons;
	
	protected override void OnOpen()
	{
		RefreshGUI();
		// Subscribed on open and removed on close, so a deleted save hides its button only while
		// the dialog is open.
		SaveMaster.instance.onSaveDeletedEvent += RefreshGUI;
		base.OnOpen();
	}
	
	void RefreshGUI()
	{
		HideAllButtons();
		
		string[] saveNames = SaveMaster.GetSaveNames(SaveMaster.saveSlots);
		// Stops at the shorter of the two arrays, and a slot with an empty name keeps the hidden
		// state set by HideAllButtons.
		for(int i = 0; i < saveNames.Length && i < saveButtons.Length; i++)
		{
			if(saveNames[i] != string.Empty)
			{
				saveButtons[i].text.text = saveNames[i];
				saveButtons[i].Show();
			}
		}
	}
	

	protected override void OnClose()
	{
		base.OnClose();
		SaveMaster.instance.onSaveDeletedEvent -= RefreshGUI;
	}
	
	void HideAllButtons()
	{
		foreach(GUIButton button in saveButtons)
		{
			button.Hide();
		}
	}
	
	protected override void OnStart()
	{
		base.OnStart();
		
		// Handlers are bound by fixed index, so saveButtons needs at least six entries here.
		saveButtons[0].buttonPressedEvent += Save1Pressed;
		saveButtons[1].buttonPressedEvent += Save2Pressed;
		saveButtons[2].buttonPressedEvent += Save3Pressed;
		saveButtons[3].buttonPressedEvent += Save4Pressed;
		saveButtons[4].buttonPressedEvent += Save5Pressed;
		saveButtons[5].buttonPressedEvent += Save6Pressed;
	}
	
	void Save1Pressed()
	{
		// Slot indices are zero-based, so the first button loads save 0.
		SaveMaster.currentSaveID = 0;
		Application.LoadLevel("MainScene");
	}
	
	void Save2Pressed()
	{
		SaveMaster.currentSaveID = 1;
		Application.LoadLevel("MainScene");
	}
	
	void Save3Pressed()
	{
		SaveMaster.currentSaveID = 2;
		Application.LoadLevel("MainScene");
	}
	
	void Save4Pressed()
	{
		SaveMaster.currentSaveID = 3;
		Application.LoadLevel("MainScene");
	}
	
	void Save5Pressed()
	{
		SaveMaster.currentSaveID = 4;
		Application.LoadLevel("MainScene");
	}
	
	void Save6Pressed()
	{
		SaveMaster.currentSaveID = 5;
		Application.LoadLevel("MainScene");
	}
}
