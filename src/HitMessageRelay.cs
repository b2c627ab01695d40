using UnityEngine;
using System;

/// <summary>
/// Passes the hits that this object receives on to whoever listens, for objects that are not a
/// GameUnit's hitable surface, such as a tree's hit collider.
/// </summary>
public class HitMessageRelay : MonoBehaviour
{
	public event Action<HitMessage> transformHit;

	public void OnHit(HitMessage hit)
	{
		if (transformHit != null)
		{
			transformHit(hit);
		}
	}
}
