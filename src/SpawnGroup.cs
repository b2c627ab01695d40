/*
 * Maintains up to maxCount units spread over fixed spawn positions, each position holding at most
 * one unit. Spawn either places a unit through ForceSpawn or, when conditions fail or the skip
 * roll hits, queues a respawn time. Queued times are kept sorted, and a coroutine checks once per
 * second and spawns every one that has passed on TimeMaster's clock. Dead units report back
 * through OnSpawnDead, which frees their position and queues a replacement when respawning is
 * enabled. Saving stores only the live count; loading spawns that many and queues the rest.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class SpawnGroup : Conditional, ISavable 
{
	//used to tell EnemySpawnGroup how many units to spawn but haven't yet
	public int spawnsQueued;
	public bool spawnOnStart;
	public bool respawnEnabled;
	public bool canSpawnNearPlayer;
	public int maxCount;
	/// <summary>
	/// A probability from 0 to 1. At 0.25, about one spawn attempt in four becomes a queued respawn
	/// instead.
	/// </summary>
	public float skipSpawnChance;
	
	//Respawn timer stuff
	//between these two variables, the spawn group will randomly spawn new units
	public float weightScalar = 1;
	/// <summary>
	/// A queued respawn fires respawnHours plus or minus up to respawnVariance game hours later.
	/// With 12 and 6, that is between 6 and 18 hours.
	/// </summary>
	public float respawnHours = 12;
	public float respawnVariance = 6;
	public List<SpawnGroupPrefab> prefabs = new List<SpawnGroupPrefab>();
	public List<SpawnGroupPosition> spawnPositions = new List<SpawnGroupPosition>();
	/// <summary>
	/// Absolute TimeMaster times in seconds, sorted ascending so that index 0 is the next one due.
	/// </summary>
	private List<double> _respawnTimes = new List<double>();
	//the minimum radius between the player and where this spawn group can spawn
	private float _playerNoSpawnRadius = 30;

	[HideInInspector]
	public Vector3 lastKilledPosition;
	private int _currentSpawnedCount = 0;

	[System.Serializable]
	public class SpawnGroupPosition
	{
		public Transform transform;
		/// <summary>
		/// relatedUnit is runtime-only. Null marks the position as free for ForceSpawn.
		/// </summary>
		[System.NonSerialized]
		public SpawnGroupUnit relatedUnit;
		public SpawnGroupPosition()
		{
		}
		public SpawnGroupPosition(Transform t)
		{
			transform = t;
		}
	}

	/// <summary>
	/// Raised with the new value on every write to currentSpawnedCount.
	/// </summary>
	public event System.Action<int> spawnCountChantedEvent;

	public void AddSpawnPosition( Transform t )
	{
		spawnPositions.Add( new SpawnGroupPosition(t) );
	}

	public void InitialSpawn()
	{
		// Each pass may spawn a unit or only queue one, so fewer than maxCount units can appear at
		// once.
		for ( int i = 0; i < maxCount; i++ )
		{
			Spawn();
		}
	}

	public void OnSpawnDead( SpawnGroupUnit unit )
	{
		lastKilledPosition = unit.transform.position;
		// Goes through the property, so the count event fires.
		currentSpawnedCount--; 
		
		if ( respawnEnabled ) {
			foreach ( SpawnGroupPosition pos in spawnPositions )
			{
				if ( pos.relatedUnit == unit )
				{
					pos.relatedUnit = null;
				}
			}
			
			QueueSpawn();
		}

	}

	public void DespawnAll()
	{
		foreach ( SpawnGroupPosition pos in spawnPositions )
		{
			if ( pos.relatedUnit )
			{
				// Despawn reports to OnSpawnDead itself before destroying the unit.
				pos.relatedUnit.Despawn();
			}
		}
	}
	
	public void OnSave( string prefix )
	{
		// The key uses the GameObject name, so groups that share a name share one saved count.
		PlayerPrefs.SetInt( prefix+name+"SGCount", _currentSpawnedCount );
	}
	
	public void OnLoad( string prefix )
	{
		string subKey = prefix+name+"SGCount";
		
		//if its the first time we're playing this thing
		if ( !PlayerPrefs.HasKey( subKey ) )
		{
			InitialSpawn();
		}
		//otherwise
		else 
		{
			int count = PlayerPrefs.GetInt(subKey);
			// Example: with maxCount 5, a saved 3 makes three spawn attempts now and queues 2. A
			// saved 7 is capped at 5 and queues none.
			count = Mathf.Min( count, maxCount );
			for ( int i = 0; i < count; i++ )
			{
				Spawn();
			}
			
			for ( int i = 0; i < maxCount - count; i++ )
			{
				QueueSpawn();
			}
		}
	}
	
	public void OnDeleteSave( string prefix )
	{
		PlayerPrefs.DeleteKey( prefix+name+"SGCount" );
	}

	protected override void Start() 
	{ 
		base.Start();
		OnStart();

		if ( spawnOnStart )
		{
			InitialSpawn();
		}
	}
	protected virtual void OnStart()
	{
		// The coroutine starts before any initial spawn, so queued times are picked up from the
		// first frame on.
		StartCoroutine(RespawnCoroutine());
	}

	void Spawn()
	{
		if ( !CheckConditions() || Random.value <= skipSpawnChance )
		{
			QueueSpawn();
			return;
		}

		ForceSpawn();
	}
	void ForceSpawn()
	{
		SpawnGroupPosition pos;
		if ( canSpawnNearPlayer )
		{
			// Picks a random free position. When the pick comes back null, the check below skips
			// the spawn and nothing is queued.
			pos = spawnPositions.Where( p=>p.relatedUnit == null ).ToList().SelectRandom();
		}
		else 
		{
			// Also excludes positions inside the player's no-spawn radius. If none qualifies, the
			// attempt becomes a queued respawn.
			pos = spawnPositions.Where( p=>p.relatedUnit == null && OutsideNoSpawnRadius( p.transform.position ) ).ToList().SelectRandom();
			if ( pos == null )
			{
				QueueSpawn();
				return ;
			}
		}

		if ( pos != null )
		{
			GameObject newUnit = Instantiate( ChoosePrefab(), pos.transform.position, pos.transform.rotation ) as GameObject;
			newUnit.transform.parent = transform;

			//check if its a gameobject spawner, if so, spawn an object from it
			SpawnGameObject spawner = newUnit.GetComponent<SpawnGameObject>();
			// A spawner prefab only acts as a factory: the object it creates replaces it. A failed
			// creation discards it and queues another attempt.
			if ( spawner )
			{
				GameObject created = spawner.Spawn();
				if ( created )
				{
					created.transform.parent = transform;
					Destroy( newUnit );
					newUnit = created;
				}
				//else, then something terrible happened, so destroy it and move on
				else 
				{
					Destroy( newUnit );
					QueueSpawn();
					return ;
				}
			}

			// The added SpawnGroupUnit links the unit back to this group, so its death or removal
			// calls OnSpawnDead.
			SpawnGroupUnit unit = newUnit.AddComponent<SpawnGroupUnit>();
			unit.group = this;
			pos.relatedUnit = unit;
			
			currentSpawnedCount++;
		}
	}

	bool OutsideNoSpawnRadius( Vector3 pos )
	{
		// Comparing squared distances avoids a square root. With radius 30, the test is distance
		// squared above 900.
		if ( (pos - Player.instance.transform.position).sqrMagnitude > _playerNoSpawnRadius*_playerNoSpawnRadius )
		{
			return true;
		}

		return false;
	}

	GameObject ChoosePrefab()
	{
		var selector = new WeightedSelector<SpawnGroupPrefab>();
		foreach ( SpawnGroupPrefab p in prefabs )
		{
			// Weight is chance raised to weightScalar. Chances 1 and 4 give weights 1 and 4 at a
			// scalar of 1, 1 and 2 at 0.5, and equal weights at 0.
			selector.Add(p, Mathf.Pow(p.chance, weightScalar) );
		}

		return selector.Select().prefab;
	}

	public int currentSpawnedCount
	{
		get 
		{
			return _currentSpawnedCount;
		}
		set 
		{
			_currentSpawnedCount = value;
			if ( spawnCountChantedEvent != null )
			{
				spawnCountChantedEvent(_currentSpawnedCount);
			}
		}
	}
	
	int GetActiveSpawnCount()
	{
		return spawnPositions.Count( n => n.relatedUnit != null );
	}

	void QueueSpawn()
	{
		// Example: respawnHours 12 and variance 6 with a roll of -2 give 10 hours, stored as now
		// plus 36000 seconds.
		float hours = respawnHours + Random.Range(-respawnVariance,respawnVariance);

		_respawnTimes.Add( hours*3600+TimeMaster.seconds );
		spawnsQueued = _respawnTimes.Count;
		// Sorting after each add keeps the earliest time at index 0 for NextRespawnReady.
		_respawnTimes.Sort();
	}

	IEnumerator RespawnCoroutine()
	{
		while ( true ) 
		{
			// Every overdue entry is handled in one pass, so after a large jump in game time
			// several spawns happen at once.
			while ( NextRespawnReady() )
			{
				_respawnTimes.RemoveAt(0);
				spawnsQueued = _respawnTimes.Count;
				Spawn();
			}
			yield return new WaitForSeconds(1);
		}
	}

	bool NextRespawnReady()
	{
		// A respawn is due only when the earliest queued time is strictly before the current time.
		if ( _respawnTimes.Count > 0 && _respawnTimes[0] < TimeMaster.seconds )
		{
			return true;
		}
		return false;
	}
}

[System.Serializable]
public class SpawnGroupPrefab
{
	public GameObject prefab;
	public float chance = 1;
}
