using UnityEngine;

/// <summary>
/// One of a GameUnit's hitMessageFilters: a hit reaches the unit only if every filter lets it
/// through. This base lets every hit through; subclasses decide otherwise.
/// </summary>
public class HitMessageFilter : MonoBehaviour
{
	/// <summary>
	/// True lets the hit through, false drops it whole.
	/// </summary>
	public virtual bool FilterHitMessage(HitMessage hit)
	{
		return true;
	}
}
