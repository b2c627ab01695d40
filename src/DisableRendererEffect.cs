/*
 * On apply, hides this object and its descendants by disabling every renderer found.
 */
using UnityEngine;

public class DisableRendererEffect : Effect
{
	protected override void OnApply()
	{
		Renderer[] renderers = GetComponentsInChildren<Renderer>();
		foreach (Renderer renderer in renderers)
		{
			renderer.enabled = false;
		}
	}
}
