/*
 * Toggles the help book through a registered input action and shows a hint until the book is first
 * opened. The hint is checked once, after a save finishes loading. The save flag written on each
 * toggle keeps the hint from showing in later loads.
 */
using UnityEngine;

public class OpenBookOnButton : MonoBehaviour
{
	public TextAsset textAsset;
	
	public InputActionType input;
	
	private string SAVE_FLAG = "helpbookhelpinfoshown";
	
	void Start()
	{
		InputMaster.Register(input, ToggleOpen); 
		
		SaveMaster.instance.loadCompleteEvent += ShowInitialHelpText;
	}
	
	void ToggleOpen()
	{
		// If the book is hidden, this toggle opens it, so the cursor is freed; otherwise the
		// cursor is locked again.
		if ( !BookTextGUI.instance.rootGUIObject.appearance.draw)
		{
			MouseMaster.UnlockMouse();
		}
		else
		{
			MouseMaster.LockMouse();
		}
		BookTextGUI.Toggle(textAsset);

		HelpText.instance.RemoveHelpText("helpbook");
		SaveFlags.instance.AddFlag(SAVE_FLAG);
	}
	
	void ShowInitialHelpText()
	{
		// Unsubscribes itself so the check runs only for the first completed load.
		SaveMaster.instance.loadCompleteEvent -= ShowInitialHelpText;	
		
		if(!SaveFlags.instance.HasFlag(SAVE_FLAG))
		{
			HelpText.instance.AddHelpText("helpbook", "Press (h) to open help book");	
		}
	}
}
