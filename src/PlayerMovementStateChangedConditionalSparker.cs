/*
 * Re-checks the conditional when one of the player movement states chosen by the crouch, sprint
 * and grounded flags changes; the new state value is ignored. On destroy it leaves all three
 * events, and removing a handler that was never added does nothing.
 */
using UnityEngine;

public class PlayerMovementStateChangedConditionalSparker : ConditionalSparker 
{
	public bool crouch = false;
	public bool sprint = false;
	public bool grounded = false;

	protected override void Start ()
	{
		base.Start();

		if( crouch )
		{
			Player.playerMovement.crouchStateChangedEvent += OnStateChange;
		}

		if( sprint )
		{
			Player.playerMovement.sprintStateChangedEvent += OnStateChange;
		}

		if( grounded )
		{
			Player.playerMovement.groundedStateChangedEvent += OnStateChange;
		}
	}

	protected override void OnDestroy()
	{
		base.OnDestroy ();
		
		Player.playerMovement.crouchStateChangedEvent -= OnStateChange;
		Player.playerMovement.sprintStateChangedEvent -= OnStateChange;
		Player.playerMovement.groundedStateChangedEvent -= OnStateChange;
	}

	void OnStateChange( bool newState )
	{
		SparkConditional();
	}
}
