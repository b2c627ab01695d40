/*
 * Behavior-tree leaf that sends the AI's nav unit to the position from a linked position leaf. It
 * reports Running until the nav unit's completion callback arrives. A callback without a path
 * starts a new attempt until the limit is reached, and the final callback decides Success or
 * Failure.
 */
using UnityEngine;
using BTree;

public class MoveToPositionLeaf : Behavior
{
	public bool debug;
	#region Components & GameObject References
	NavUnit navUnit;
	public GetPositionLeaf positionLeaf;
	AIMovement aiMovement;

	public bool IgnoreTargetChangesWhileMoving = false;
	#endregion
	
	public bool successOnStartMove = true;


	public MovementType moveType = MovementType.Run;
	bool _moving = false;
	bool _status = false;
	int _pathfindTries = 0;
	/// <summary>
	/// The call from OnIntialize is attempt 1, and each failed callback below the limit adds one.
	/// With a limit of 20, the twentieth failed callback ends the move as Failure.
	/// </summary>
	readonly int PATHFIND_TRY_LIMIT = 20;
	
	#region BehaviorTree Methods
	public void OnReachedLocation( bool foundPath )
	{
		// A failed search restarts movement until 20 tries are used; after that the leaf reports
		// failure.
		if( !foundPath && _pathfindTries < PATHFIND_TRY_LIMIT )
		{
			StartMovement();
		}
		else
		{
			_moving = false;
			_status = foundPath;
		}
	}

	protected override BTStatus BehaviorUpdate ()
	{
		if (_moving)
		{
			return BTStatus.Running;
		} else 
		{
			if( _status )
				return BTStatus.Success;
			else
				return BTStatus.Failure;
		}
	}

	protected override void OnIntialize()
	{
		// Resetting the count gives each new run of the leaf the full set of attempts.
		_pathfindTries = 0;
		aiMovement.moveType = moveType;
		StartMovement();
	}

	void StartMovement()
	{
		_pathfindTries++;
		_moving = true;
		// The position is read again on every attempt, so a random-location leaf supplies a new
		// destination for each retry.
		navUnit.GoTo(positionLeaf.position, OnReachedLocation);
	}

	protected override void OnStart() 
	{
		if( aiTransform ) 
		{
			aiMovement	= aiTransform.GetComponent<AIMovement>();
			navUnit 	= aiTransform.GetComponent<NavUnit>();
		}

		if( !aiMovement || !navUnit ) 
		{
			Disable();
			Debug.LogError (name + ": Disabling because can't find required references");
		}
	}
	#endregion
}
