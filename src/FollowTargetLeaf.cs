/*
 * Behavior-tree leaf that sends the AI toward its target's virtual position on each update, using
 * components taken from the AI object in OnStart. When the nav unit reports a failed path search,
 * movement stops and the leaf fails. It then asks whether a path exists at most once per second
 * until a query succeeds.
 */
using UnityEngine;
using BTree;

public class FollowTargetLeaf : Behavior
{
	public MovementType moveType = MovementType.Run;
	
	AITarget    aiTarget;
	NavUnit     navUnit;
	AIMovement  aiMovement;
	
	float _graceEndTime;
	float _lastCheckTime;

	/// <summary>
	/// Set by a failed path search and cleared only when a later existence query reports a path.
	/// </summary>
	bool _cantFindPath;


	#region Unity Functions
	protected override void OnIntialize ()
	{
		aiMovement.moveType = moveType;
	}

	protected override BTStatus BehaviorUpdate ()
	{
		// If we don't have a target fail.
		if (!aiTarget.hasTarget)
			return BTStatus.Failure;

		// Not going anywhere, rethink out saga.
		if( _cantFindPath )
		{
			// Re-search for the path every second.
			if( Time.time > _lastCheckTime + 1f )
			{
				_lastCheckTime = Time.time;
				// The answer comes back through OnResearchPath, and the leaf fails until it does.
				navUnit.DoesPathExist( aiTarget.target.GetVirtualPosition(), OnResearchPath );	
			}

			return BTStatus.Failure;
		}
		else
		{
			// Go after our target.
			navUnit.GoTo( aiTarget.target.GetVirtualPosition() );
			// Success means the move was requested, not that the target was reached.
			return BTStatus.Success;
		}
	}

	protected override void OnStart ()
	{
		if (aiTransform) 
		{
			aiTarget  = aiTransform.GetComponent<AITarget>();
			navUnit   = aiTransform.GetComponent<NavUnit>();
			aiMovement = aiTransform.GetComponent<AIMovement>();

			navUnit.foundPathEvent += OnSearchPath;
		}

		if (!aiTarget || !navUnit || !aiMovement) 
		{
			Disable();
			Debug.LogError (name + ": Disabling because can't find required references");
		}
	}
	#endregion

	#region Queries To Our Path
	void OnResearchPath( bool state )
	{
		if( state )
			_cantFindPath = false;
	}

	void OnSearchPath(bool state) // Can't find the path.
	{
		if (!state)
		{
			_cantFindPath = true;
			navUnit.Stop();
		}
		
	}
	#endregion
}
