using UnityEngine;

/// <summary>
/// Links a spawned object back to its group so the group hears of its death or destruction.
/// </summary>
public class SpawnGroupUnit : MonoBehaviour 
{
	public SpawnGroup group;
	//used to make sure the group knows this spawn died if it doesn't have a GameUnit to tell it
	private bool _notifyGroupOnDestroy;

	public void Despawn()
	{
		group.OnSpawnDead( this );
		// Cleared before Destroy so OnDestroy does not report the same unit twice.
		_notifyGroupOnDestroy = false;
		Destroy( gameObject );
	}

	void Start()
	{
		GameUnit gameUnit = GetComponentInChildren<GameUnit>();
		if ( gameUnit )
		{
			gameUnit.deathEvent += OnDeath;
		}
		else 
		{
			// Without a GameUnit there is no death event, so destruction itself counts as death.
			_notifyGroupOnDestroy = true;
		}
	}

	void OnDestroy()
	{
		if ( _notifyGroupOnDestroy && group )
		{
			group.OnSpawnDead(this);
		}
	}

	void OnDeath()
	{
		if ( group )
		{
			group.OnSpawnDead(this);
		}
	}
}
