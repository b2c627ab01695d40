using System;
using UnityEngine;

/// <summary>
/// Accepts only items tagged Boat and shows hints when boats are added outside loading.
/// </summary>
public class BoatItemContainer : SavableItemContainer
{
	public string firstBoatHelpText = "Press (b) to open your boat window";

	/// <summary>
	/// The flag and the help text key share the same string.
	/// </summary>
	private string SAVE_FLAG = "BoatWindowOpenedOnce";
	private string HELP_TEXT_KEY = "BoatWindowOpenedOnce";


	public override bool CanAddItem (Item item)
	{
		if (item.tags.Contains (ItemTag.Boat)) {
			return true;
		}
		return false;
	}

	// While the merchant's window is open, a click offers the boat in the sell dialog instead of placing it.
	protected override void OnItemInteraction (Item item)
	{
		if (MerchantWindowController.instance && MerchantWindowController.instance.guiWindow.isOpen) {
			SellDialog.OpenDialog (item);
		} else {
			base.OnItemInteraction (item);
		}
	}

	protected override void OnPreAddItem (Item item)
	{
		// No messages while a save is loading.
		if (!SaveMaster.isLoading) {
			GUIMaster.ShowInfoText ("New boat added. Press (b) to open the boat window");
			if (!SaveFlags.instance.HasFlag (SAVE_FLAG)) {
				HelpText.instance.AddHelpText (HELP_TEXT_KEY, firstBoatHelpText);
			}
		}
	}
}
