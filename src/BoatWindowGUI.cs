/*
 * On each open, removes a help text entry and, only the first time, shows a one-off info message.
 */
using UnityEngine;

public class BoatWindowGUI : SaltSideWindow
{
	public string firstOpenedInfoText = "Look towards close water and double click your boat to place it.";
	private string SAVE_FLAG = "BoatWindowOpenedOnce";
	private string HELP_TEXT_KEY = "BoatWindowOpenedOnce";
	
	protected override void OnOpen()
	{
		base.OnOpen();
		
		HelpText.instance.RemoveHelpText(HELP_TEXT_KEY);
		// The flag is set before the text is shown, so later opens skip the message for as long as
		// SaveFlags keeps the flag.
		if(!SaveFlags.instance.HasFlag(SAVE_FLAG))
		{
			SaveFlags.instance.AddFlag(SAVE_FLAG);
			GUIMaster.ShowInfoText(firstOpenedInfoText);
		}
	}
}
