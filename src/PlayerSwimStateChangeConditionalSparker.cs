/*
 * Re-checks the conditional when the player starts or stops swimming, as selected by the onEnter
 * and onExit flags. It finds the swim component on the player's object and looks it up again on
 * destroy to unsubscribe.
 */
using UnityEngine;

public class PlayerSwimStateChangeConditionalSparker : ConditionalSparker 
{
	public bool onEnter = true;
	public bool onExit = true;

	protected override void Start()
	{
		base.Start();

		var swim = Player.instance.transform.GetComponent<PlayerSwim>();

		if( swim )
			swim.swimStateChangedEvent += OnPlayerSwimStateChange;
	}

	void OnPlayerSwimStateChange( bool isSwimming )
	{
		if( !isSwimming && onExit )
			SparkConditional();
		else if( isSwimming && onEnter )
			SparkConditional();
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();

		var swim = Player.instance.transform.GetComponent<PlayerSwim>();

		if( swim )
			swim.swimStateChangedEvent -= OnPlayerSwimStateChange;
	}
}
