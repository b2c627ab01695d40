/*
 * Subscribes to the hit event of a HitableSurface, assigned or found at Start, and sparks the
 * actions only when the hit carries every required meta tag.
 */
using UnityEngine;

public class SparkActionOnHit : ActionSparker
{
	public HitableSurface hitableSurfaceScript;
	
	public HitMessageMetaTag[] requiredHitTags;
	
	protected override void Start()
	{
		base.Start();
		
		if(!hitableSurfaceScript)
		{
			hitableSurfaceScript = GetComponent<HitableSurface>();
		}
		
		if(hitableSurfaceScript)
		{
			hitableSurfaceScript.surfaceHit += OnSurfaceHit;
		}
	}

	private bool OnSurfaceHit(HitMessage hit)
	{
		// An empty requiredHitTags array lets every hit through; the return value reports whether
		// the actions fired.
		foreach(HitMessageMetaTag tag in requiredHitTags)
		{
			if(!hit.metaTags.Contains(tag))
			{
				return false;
			}
		}
		
		SparkAction();
		
		return true;
	}
}
