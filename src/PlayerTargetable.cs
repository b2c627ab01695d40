using UnityEngine;

/// <summary>
/// Marks a collider's object as one the player can target: looking at it makes gameUnit
/// PlayerTarget's target.
/// </summary>
public class PlayerTargetable : MonoBehaviour
{
	/// <summary>
	/// When not set in the inspector, the nearest GameUnit on this object or above it.
	/// </summary>
	public GameUnit gameUnit;

	void Start()
	{
		if(!gameUnit)
		{
			gameUnit = this.GetComponentInAncestors<GameUnit>();
		}
	}
}
