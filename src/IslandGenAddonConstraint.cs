using UnityEngine;

/// <summary>
/// A rule an island generation addon can be given; each subclass says whether it holds.
/// </summary>
public abstract class IslandGenAddonConstraint : MonoBehaviour
{
	public abstract bool MeetsConstraint();
}
