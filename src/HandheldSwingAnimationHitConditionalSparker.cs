/*
 * Re-checks the conditional each time the assigned swing animation reports a hit, passing the hit
 * message as the parameter.
 */
using UnityEngine;

public class HandheldSwingAnimationHitConditionalSparker : ConditionalSparker 
{
	public HandheldSwingAnimation swingAnimation;

	protected override void Start()
	{
		base.Start();

		if( swingAnimation )
		{
			swingAnimation.swingHitEvent += OnSwingHit;
		}
		else
		{
			Debug.LogError( name + " requires a swing animation reference", this );
		}
	}

	void OnSwingHit( RaycastHit rayHit, HitMessage hitmessage )
	{
		SparkConditional( hitmessage );
	}
}
