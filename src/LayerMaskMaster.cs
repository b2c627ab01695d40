using UnityEngine;

/// <summary>
/// The game's layer masks, in one place. The layers:
///  0 Default: world objects, creatures, items;
///  2 Ignore Raycast: objects being placed (PlayerPlaceObject, ProjectableObject);
///  4 Water: the ocean;
///  8 Player: the player's own colliders;
/// 12 Terrain: island terrains (IslandGenerator).
/// Physical is every layer that rays and overlaps should meet, so not Ignore Raycast, Water or UI.
/// The interaction ray starts inside the player, so Interactable leaves the player out too.
/// </summary>
public static class LayerMaskMaster
{
	public const int playerLayer = 8;

	const int ignoreRaycastLayer = 2;
	const int waterLayer = 4;
	const int uiLayer = 5;

	public static int GetMask(LayerMaskType type)
	{
		int physical = ~((1 << ignoreRaycastLayer) | (1 << waterLayer) | (1 << uiLayer));
		switch(type)
		{
			case LayerMaskType.Physical:
				return physical;
			case LayerMaskType.PhysicalMinusPlayer:
			case LayerMaskType.Interactable:
				return physical & ~(1 << playerLayer);
		}
		return physical;
	}
}
