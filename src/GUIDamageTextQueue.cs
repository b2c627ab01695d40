using UnityEngine;

/// <summary>
/// The popups of damage done or taken: the amount, rounded.
/// </summary>
public class GUIDamageTextQueue : GUITextQueue
{
	public void AddText(float amount, HitMessage hit)
	{
		AddText(Mathf.RoundToInt(amount).ToString());
	}
}
