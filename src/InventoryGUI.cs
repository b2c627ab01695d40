using UnityEngine;

/// <summary>
/// The player's inventory window, a side window like the boat window.
/// </summary>
public class InventoryGUI : SaltSideWindow
{
	public static InventoryGUI instance;

	protected override void OnAwake()
	{
		instance = this;
	}
}
