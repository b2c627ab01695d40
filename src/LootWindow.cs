using UnityEngine;

/// <summary>
/// The window that shows an opened chest's or a dead creature's loot container.
/// </summary>
public class LootWindow : SingletonItemContainerGUIController
{
	public static LootWindow instance;

	protected override void OnAwake()
	{
		instance = this;
	}
}
