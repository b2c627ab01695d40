/*
 * On apply, moves the player to virtual position 256, 300, 256.
 */
using UnityEngine;

public class TeleportHomeEffect : Effect
{
	protected override void OnApply()
	{
		Player.instance.transform.SetVirtualPosition(256, 300, 256);
	}
}
