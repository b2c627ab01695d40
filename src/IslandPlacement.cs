/*
 * Decides which cells of a square world grid hold islands, spawns island generators around the
 * player's cell and despawns far ones. A cell is an island origin when its roll beats a threshold
 * that rises with distance from cell (0,0), and a weighted pick among child IslandSpawnConstraints
 * sets the island kind and size. Every five seconds Check compares the player's cell with the last
 * one; on a change it despawns far islands, then spawns the surrounding square, centre first in
 * fast-load mode. A count of running generators drives the all-spawned observer, and the player's
 * island cell is saved through PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class IslandPlacement : MonoBehaviour, ISavable {
	public bool debug2 = false;

	public bool debugMode = false;

	public GameObject homeIsland;
	public bool dontSpawnHomeIsland = false;

	/// <summary>
	/// Player cell at the last spawn pass; Check acts only when the current cell differs from it.
	/// </summary>
	private GridPosition _lastGridLoc;

	private GameObject _islandFolder;

	private IslandSpawnConstraints[] _constraints;

	/// <summary>
	/// Generators started but not yet reported done; change it through islandsCurrentlySpawning so
	/// the count event fires.
	/// </summary>
	private int _islandsCurrentlySpawning = 0;

	/// <summary>
	/// World units per cell side along x and z; every grid conversion divides or multiplies by it.
	/// </summary>
	public int gridSquareSize = 1024;
	/// <summary>
	/// Threshold at distance 0; Threshhold raises it toward 1 as cells get farther from (0,0).
	/// </summary>
	public float inverseIslandChance = 0.8f;
	public float dropoffFactor = 0.10f;
	public float squish = 1.0f;
	public int islandSpawnRadius = 3;

	public int islandDespawnGridDistance = 5;


	public float maxThreshold = 0.98f;

	// -1 for infinite
	public int maxSpawnDistance = -1;



	/// <summary>
	/// Notified when the running-generator count drops back to zero.
	/// </summary>
	public Observer onAllIslandsSpawnedObserver = new Observer();






	/// <summary>
	/// Maps each occupied cell to its generator; a size-2 island is stored under all four cells it
	/// covers, so one generator can appear under several keys.
	/// </summary>
	private Dictionary<GridPosition, IslandGenerator> _islands = new Dictionary<GridPosition, IslandGenerator>();
	/// <summary>
	/// Cell whose generator receives saved state; OnLoad sets it and SpawnIslandAtGridLoc compares
	/// each new cell with it.
	/// </summary>
	private GridPosition _islandToLoad = new GridPosition(99999,99999);
	/// <summary>
	/// Prefix passed to that generator's OnLoad, set to empty once used.
	/// </summary>
	private string _loadPrefix;

	public static IslandPlacement instance;



	/// <summary>
	/// Raised by Check after a change of player cell has been handled.
	/// </summary>
	public event Action playerGridLocChangedEvent;
	/// <summary>
	/// Raised with the new count whenever the running-generator count changes.
	/// </summary>
	public event Action<int> spawningIslandsCountChangeEvent;


    public bool areIslandsCurrentlySpawning
    {
        get { if (_islandsCurrentlySpawning > 0) return true; return false; }
    }


	public int closestIslandDistance
	{
		get { return _closestIslandDistance; }
	}


	/// <summary>
	/// Chebyshev distance from the last spawn centre to the nearest island within one cell: 0, 1,
	/// or 2 when none.
	/// </summary>
	private int _closestIslandDistance = 0;

	/// <summary>
	/// Sets the singleton, collects the island kinds from children (GetComponentsInChildren skips
	/// inactive objects by default) and creates the parent object for spawned islands; save
	/// registration is skipped in debug mode.
	/// </summary>
	void Awake()
	{
		instance = this;

		_constraints = GetComponentsInChildren<IslandSpawnConstraints>();

		_islandFolder = new GameObject("IslandFolder");
		_islandFolder.transform.parent = this.transform;
		_islandFolder.transform.localPosition = Vector3.zero;
		_islandFolder.transform.rotation = Quaternion.identity;

		if (!debugMode) SaveMaster.RegisterSavable(this);
	}

	/// <summary>
	/// In debug mode nothing spawns unless Check or ForceSpawn is called.
	/// </summary>
	void Start()
	{
		if (!debugMode)
		{
			StartCoroutine(CheckPlayerPositionCoroutine());
		}
	}


	/// <summary>
	/// Calls DespawnIsland once per key, so a size-2 island gets it four times; entries stay in the
	/// dictionary, so a later pass takes the rerun branch of SpawnIslandAtGridLoc instead of
	/// instantiating again.
	/// </summary>
	public void DespawnAll()
	{
		foreach (KeyValuePair<GridPosition, IslandGenerator> kv in _islands)
		{
			kv.Value.DespawnIsland();
		}
	}


	#region IslandCheck

	/// <summary>
	/// True if the cell is an origin, or lies in the footprint of a size-2 island started at the
	/// cell to its left, below or lower-left; a size-2 island at (a,b) covers a..a+1 by b..b+1.
	/// </summary>
	public bool DoesContainIsland(int x, int y)
	{
		if (IsIslandSpawnOrigin(x, y))
		{
			return true;
		}

		// Check squares around for big guys
		for (int i = x-1; i <= x; i++)
		{
			for (int j = y-1; j <= y; j++)
			{
				if (!(i == x && j == y))
				{
					if (IsIslandSpawnOrigin(i, j))
					{
						GridPosition gloc = new GridPosition(i, j);
						IslandSpawnConstraints cons = GetConstraintsForGridLoc(gloc);
						if (cons != null && cons.size > 1)
						{
							// Huge island
							return true;
						}
					}
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Scans the (2·range+1)² square and returns the smallest Chebyshev distance to a cell holding
	/// an island, or range+1 if none. Example: from (0,0) with range 2, an island at (2,-1) gives
	/// max(1,2) = 2.
	/// </summary>
	public int NearestIslandDistanceWithinRange(int x, int y, int range)
	{
		int nearestDistance = range+1;

		for (int i = x-range; i <= x+range; i++)
		{
			for (int j = y-range; j <= y+range; j++)
			{
				if (DoesContainIsland(i, j))
				{
					int ydist = Mathf.Abs(j-y);
					int xdist =Mathf.Abs(i-x);
					int dist = Mathf.Max(ydist, xdist);
					if (dist < nearestDistance)
					{
						nearestDistance = dist;
					}
				}
			}
		}

		return nearestDistance;
	}
	

	/// <summary>
	/// Same scan, returning the cell; GridPosition.zero when none is found, the same value as the
	/// origin cell. On ties the first cell found wins, scanning x outer and y inner from the low
	/// corner.
	/// </summary>
	public GridPosition NearestIslandGridPosition(int x, int y, int range)
	{
		int nearestDistance = range+1;
		GridPosition nearestPos = GridPosition.zero;
		
		for (int i = x-range; i <= x+range; i++)
		{
			for (int j = y-range; j <= y+range; j++)
			{
				if (DoesContainIsland(i, j))
				{
					int ydist = Mathf.Abs(j-y);
					int xdist =Mathf.Abs(i-x);
					int dist = Mathf.Max(ydist, xdist);
					if (dist < nearestDistance)
					{
						nearestDistance = dist;
						nearestPos = new GridPosition(i, j);
					}
				}
			}
		}
		
		return nearestPos;
	}

	/// <summary>
	/// (0,0) always starts an island, and no cell beyond a positive maxSpawnDistance does. Any
	/// other cell needs a roll above Threshhold and a non-null kind, and must not lie inside a
	/// size-2 island started at a lower neighbour.
	/// </summary>
	public bool IsIslandSpawnOrigin(int x, int y)
	{
		// Guaranteed Island Center at origin;
		if (x == 0 && y == 0)
		{
			return true;
		}

        // Check bounds
        if (maxSpawnDistance > 0)
        {
            if (Mathf.Abs(x) > maxSpawnDistance || Mathf.Abs(y) > maxSpawnDistance) return false;
        }

		// Threshhold example with defaults at (3,4): distance 5, 1 - exp(-0.5) = 0.393, times 0.2
		// is 0.079, plus 0.8 gives about 0.879, which the roll must exceed.
		float roll = RandomLibrary.Rand(x, y);
		if (roll > Threshhold(x, y)) 
		{
			GridPosition curGridPos = new GridPosition(x, y);
			IslandSpawnConstraints cons = GetConstraintsForGridLoc(curGridPos);

            if (cons == null) 
            {
                print("1");
                return false;
            }
            
            // Each of these neighbours covers this cell if it is itself a size-2 origin; the calls
            // recurse toward lower x and y.
            if (IsIslandSpawnOrigin(x - 1, y))
		    {
				GridPosition gpos = new GridPosition(x - 1, y); 
                IslandSpawnConstraints neighbourCons = GetConstraintsForGridLoc(gpos);
                if (neighbourCons != null && neighbourCons.size > 1)
                {
                    return false;
                }
		    }

		    if (IsIslandSpawnOrigin(x - 1, y - 1))
		    {
				GridPosition gpos = new GridPosition(x - 1, y - 1); 

                IslandSpawnConstraints neighbourCons = GetConstraintsForGridLoc(gpos);
                if (neighbourCons != null && neighbourCons.size > 1)
                {
                    return false;
                }
		    }

		    if (IsIslandSpawnOrigin(x, y - 1))
		    {
				GridPosition gpos = new GridPosition(x , y -1); 
                IslandSpawnConstraints neighbourCons = GetConstraintsForGridLoc(gpos);
				if (neighbourCons != null && neighbourCons.size > 1)
                {
                    return false;
                }
		    }


			// A size-2 island here would cover (x+1,y) and (x,y+1), which size-2 islands started
			// at (x+1,y-1) or (x-1,y+1) would also cover; those cells are tested by roll and kind
			// only, not by a full origin check.
			if (cons.size > 1)
            {
           
				// extra checks
				if (RandomLibrary.Rand(x+1, y-1) > Threshhold(x+1, y-1))
				{
					GridPosition gpos = new GridPosition(x + 1, y - 1); 

					IslandSpawnConstraints neighbourCons = GetConstraintsForGridLoc(gpos);
					if (neighbourCons != null && neighbourCons.size > 1)
					{
						return false;
					}
				}

				if (RandomLibrary.Rand(x-1, y+1) > Threshhold(x-1, y+1))
				{
					GridPosition gpos = new GridPosition(x - 1, y + 1); 

					IslandSpawnConstraints neighbourCons = GetConstraintsForGridLoc(gpos);
					if (neighbourCons != null && neighbourCons.size > 1)
					{
						return false;
					}
				}
            }
            return true;
	    }
	    return false;
	}

	/// <summary>
	/// Builds a weighted selector from enabled kinds with positive weight for this cell and picks
	/// by a value between 0 and the total weight, taken from the cell's coordinates. The origin
	/// test, prefab choice and footprint size each ask for the same cell's kind separately, and
	/// callers treat null as no kind.
	/// </summary>
	public IslandSpawnConstraints GetConstraintsForGridLoc(GridPosition gridLoc)
	{
        // Get weighted list of constraints

        WeightedSelector <IslandSpawnConstraints> sel = new WeightedSelector<IslandSpawnConstraints>();

		foreach (IslandSpawnConstraints cons in _constraints)
		{
			if (cons.enabled)
			{

            float w = cons.GetWeight(gridLoc);
				if (w > 0)
				{
                    sel.Add(cons, w);
				}		
			}	
		}
        float totalW = sel.GetTotalWeight();
        float pick = RandomLibrary.Range(gridLoc.x + 419, gridLoc.y + 31, 0, totalW);
        return sel.Select(pick);
	}



	/// <summary>
	/// Returns the generator registered for the cell holding the position; any of a size-2 island's
	/// four cells returns it.
	/// </summary>
	public IslandGenerator GetGeneratorAtVirtual(Vector3 globalPos)
	{
		GridPosition gp = GlobalToGrid(globalPos);
		if (_islands.ContainsKey(gp))
		{
			return _islands[gp];
		}
		return null;
	}

	/// <summary>
	/// Floors x/size and z/size, so world z becomes grid y. With size 1024, x = 1500 gives 1 and x
	/// = -1 gives -1.
	/// </summary>
	public GridPosition GlobalToGrid(Vector3 globalPos)
	{
		float x = globalPos.x / gridSquareSize;
		float y = globalPos.z / gridSquareSize;
		return new GridPosition(Mathf.FloorToInt(x), Mathf.FloorToInt(y));
	}
	#endregion

	#region IslandGeneration

	/// <summary>
	/// The setter fires spawningIslandsCountChangeEvent, so listeners see every change.
	/// </summary>
	private int islandsCurrentlySpawning
	{
		get
		{
			return _islandsCurrentlySpawning;
		}
		set
		{
			_islandsCurrentlySpawning = value;
			if (spawningIslandsCountChangeEvent != null)
			{
				spawningIslandsCountChangeEvent(_islandsCurrentlySpawning);
			}
		}
	}

	/// <summary>
	/// Attached to each generator's completion; the all-spawned observer fires when the last
	/// running generator finishes.
	/// </summary>
	public void OnIslandGeneratorDone(IslandGenerator igen)
	{
		islandsCurrentlySpawning--;

		if (islandsCurrentlySpawning == 0)
		{
			onAllIslandsSpawnedObserver.Notify();
		}
	}

	#endregion


	#region Spawning Updates

	/// <summary>
	/// Acts only on a change of cell: despawns islands out of range, records the new cell, spawns
	/// the square around it, then raises the change event.
	/// </summary>
	public void Check()
	{
		GridPosition currentGrid = GetPlayerGridLoc();
		if (currentGrid != _lastGridLoc)
		{
			DespawnFarIslands();
			_lastGridLoc = currentGrid;
			SpawnIslandsAroundGridloc(currentGrid);
			if (playerGridLocChangedEvent != null) playerGridLocChangedEvent();
		}
	}

	/// <summary>
	/// Same pass as Check, but with no change test and no playerGridLocChangedEvent.
	/// </summary>
	public void ForceSpawn()
	{
		GridPosition currentGrid = GetPlayerGridLoc();
			DespawnFarIslands();
			_lastGridLoc = currentGrid;
			SpawnIslandsAroundGridloc(currentGrid);
	}
	#endregion


	#region PositionConsistency

	public GridPosition WorldToGrid(Vector3 loc)
	{
		return new GridPosition(Mathf.FloorToInt(loc.x / gridSquareSize),
		                        Mathf.FloorToInt(loc.z / gridSquareSize));
	}
	/// <summary>
	/// Returns the cell's minimum corner at height 0; WorldToGrid maps it back to the same cell.
	/// </summary>
	public Vector3 GridToWorld(GridPosition loc)
	{
		return new Vector3(loc.x*gridSquareSize, 0f, loc.y*gridSquareSize);
	}
	
	public bool InSameGrid(Transform t1, Transform t2)
	{
		return InSameGrid(t1.position, t2.position);
	}
	
	public bool InSameGrid(Vector3 v1, Vector3 v2)
	{
		GridPosition g1 = WorldToGrid(v1);
		GridPosition g2 = WorldToGrid(v2);
		if (g1 == g2)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// True only when both positions map to the same non-null generator, so points in different
	/// cells of one size-2 island count as the same island.
	/// </summary>
	public bool OnSameIsland(Transform t1, Transform t2)
	{
		IslandGenerator g1 = GetGeneratorAtVirtual(VirtualPositionTransformExtensions.GetVirtualPosition(t1));
		IslandGenerator g2 = GetGeneratorAtVirtual(VirtualPositionTransformExtensions.GetVirtualPosition(t2));
		if (g1 == g2 && g1 != null)
		{
			return true;
		}
		return false;
	}
	#endregion

	/// <summary>
	/// Uses the player's virtual position rather than its transform position.
	/// </summary>
	public GridPosition GetPlayerGridLoc()
	{
		return WorldToGrid(VirtualPositionTransformExtensions.GetVirtualPosition(Player.instance.transform));
	}

	/// <summary>
	/// Static shortcut through the singleton; returns null where no generator is registered.
	/// </summary>
	public static Transform GetTerrainTransformAtVirtualPosition(Vector3 virtualPosition)
	{
		IslandGenerator igen = instance.GetGeneratorAtVirtual(virtualPosition);
		if (igen)
		{
			return igen.terrainTransform;
		}
		return null;
	}

	#region Saving

	/// <summary>
	/// Saves only when the player's cell has a registered generator. The keys hold the player's
	/// cell, and the generator writes its own state under the same prefix.
	/// </summary>
	public void OnSave(string prefix)
	{
		GridPosition currentGrid = GetPlayerGridLoc();
		IslandGenerator igen;
		_islands.TryGetValue(currentGrid, out igen);
		if (igen)
		{
			PlayerPrefs.SetInt(prefix + "CurrentIslandX", currentGrid.x);
			PlayerPrefs.SetInt(prefix + "CurrentIslandY", currentGrid.y);
			igen.OnSave(prefix);
		}
	}

	public void OnLoad(string prefix)
	{
		if (PlayerPrefs.HasKey(prefix + "CurrentIslandX"))
		{
			int x = PlayerPrefs.GetInt(prefix + "CurrentIslandX");
			int y = PlayerPrefs.GetInt(prefix + "CurrentIslandY");
			// Recorded here; an island not yet spawned takes its state when that cell spawns.
			_islandToLoad = new GridPosition(x, y);
			_loadPrefix = prefix;
			// An island already spawned, such as the home island from Start, takes it now.
			IslandGenerator igen;
			if (_islands.TryGetValue(_islandToLoad, out igen))
			{
				igen.OnLoad(_loadPrefix);
				_loadPrefix = String.Empty;
			}
		}
	}

	/// <summary>
	/// Removes only the cell keys; state written by the generator's own OnSave is left as it is.
	/// </summary>
	public void OnDeleteSave(string prefix)
	{
		PlayerPrefs.DeleteKey(prefix + "CurrentIslandX");
		PlayerPrefs.DeleteKey(prefix + "CurrentIslandY");
	}

	#endregion

	/// <summary>
	/// Runs while this component lives: one Check, then a five-second wait.
	/// </summary>
	IEnumerator CheckPlayerPositionCoroutine()
	{
		while (true)
		{
			Check();
			yield return new WaitForSeconds(5f);
		}
	}





	/// <summary>
	/// Centre of the latest spawn pass; OnFirstIslandGenDone reads it when a fast-load centre
	/// finishes.
	/// </summary>
	private GridPosition _gridPosCache;






	/// <summary>
	/// In fast-load mode an origin at the centre spawns first and the others wait for it; otherwise
	/// the whole square spawns in one pass.
	/// </summary>
	private void SpawnIslandsAroundGridloc(GridPosition gridLoc)
    {
		_gridPosCache = gridLoc;

		if (GameOptionsMaster.instance.fastLoadMode)
		{
			if (IsIslandSpawnOrigin(gridLoc.x, gridLoc.y))
			{
				SpawnIslandAtGridLoc(new GridPosition(gridLoc.x, gridLoc.y), true);
				// Only a centre island that is spawning calls OnFirstIslandGenDone; one already
				// there, or none at all, lets the rest spawn now.
				IslandGenerator centre;
				if (!_islands.TryGetValue(gridLoc, out centre) || !centre.isSpawning)
				{
					SpawnRemainingIslandsAroundGridLoc(gridLoc);
				}
			}
			else
			{
				SpawnRemainingIslandsAroundGridLoc(gridLoc);
			}
		}
		else
		{
			SpawnRemainingIslandsAroundGridLoc(gridLoc);
		}
    }



	/// <summary>
	/// Covers centre - d to centre + d on both axes, with d = islandSpawnDistance; d = 2 gives 5×5
	/// = 25 cells. Only origins spawn, because the generator of a size-2 island serves its other
	/// three cells.
	/// </summary>
	private void SpawnRemainingIslandsAroundGridLoc(GridPosition gridLoc)
	{
		int islandSpawnDist = GameOptionsMaster.instance.islandSpawnDistance;

		for (int j = gridLoc.y - islandSpawnDist; j < gridLoc.y + islandSpawnDist+1; j++)
		{
			for (int i = gridLoc.x - islandSpawnDist; i < gridLoc.x + islandSpawnDist+1; i++)
			{
				if (GameOptionsMaster.instance.fastLoadMode && (i == gridLoc.x && j == gridLoc.y))
				{
					continue;
				}

				if (IsIslandSpawnOrigin(i, j))
				{
					SpawnIslandAtGridLoc(new GridPosition(i, j), false);
				}
			}
		}

		// Range 1 gives 0 when the centre holds an island, 1 for a neighbouring island and 2 when
		// none is adjacent.
		_closestIslandDistance = NearestIslandDistanceWithinRange(gridLoc.x, gridLoc.y, 1);
	}



	void ListKeys()
	{
		foreach (KeyValuePair<GridPosition, IslandGenerator> kv in _islands)
		{
			print("key: " + kv.Key);
		}
	}

	/// <summary>
	/// A new cell instantiates its prefab and registers the generator; a registered cell reruns a
	/// despawned generator. A cell with no prefab stays unregistered and is tried again on later
	/// passes.
	/// </summary>
	private void SpawnIslandAtGridLoc(GridPosition gridLoc, bool isCenterIsland)
	{
		if (!_islands.ContainsKey(gridLoc))
		{
            // Spawn!
            GameObject prefab = GetPrefabForGridLoc(gridLoc);
            if (prefab)
			{
                    try
                    {
						Vector3 worldPos = GridToWorld(gridLoc);
						Vector3 virtualPos = VirtualPosition.VirtualToWorld(worldPos);

                        GameObject go = Instantiate(
                            prefab,
							virtualPos,
							Quaternion.identity) as GameObject;
                        go.name += gridLoc.ToString();
                        go.transform.parent = _islandFolder.transform;						
						
						
						
						IslandGenerator igen = go.GetComponent<IslandGenerator>();

						IslandSpawnConstraints cons = GetConstraintsForGridLoc(gridLoc);

						// Dictionary.Add throws ArgumentException when a key is already present;
						// the catch below logs it and skips the rest of this setup.
						_islands.Add(gridLoc, igen);
						
						// The home island may stand where no island kind fits; it takes one cell.
						int size = cons != null ? cons.size : 1;

						// Registers (x+1,y+1), (x,y+1) and (x+1,y), the footprint that
						// DoesContainIsland and IsIslandSpawnOrigin assume for size 2.
						if (size == 2)
						{
							GridPosition gpos = new GridPosition(gridLoc.x+1, gridLoc.y+1);
							_islands.Add(gpos, igen);

							gpos = new GridPosition(gridLoc.x, gridLoc.y+1);
							_islands.Add(gpos, igen);

							gpos = new GridPosition(gridLoc.x+1, gridLoc.y);
							_islands.Add(gpos, igen);
						}

                        // Saved state reaches the generator before Run starts generation.
                        if (_islandToLoad == gridLoc)
                        {
                            igen.OnLoad(_loadPrefix);
                            _loadPrefix = String.Empty;
                        }

						// The count rises and the handlers attach before Run; if a generator
						// finished within Run, its decrement would still come after the increment.
						islandsCurrentlySpawning++;
						igen.OnSpawnCompleteObserver += OnIslandGeneratorDone;
						
						if (isCenterIsland && GameOptionsMaster.instance.fastLoadMode)
						{
							igen.OnSpawnCompleteObserver += this.OnFirstIslandGenDone;
						}
						igen.Run();

                    }
                    catch (System.ArgumentException e)
                    {
                         Debug.LogError(e.Message);
                    }
			}		
		}
		else
		{
			IslandGenerator igen = _islands[gridLoc];
			// Only a despawned generator reruns; one already spawned or still spawning is left
			// alone.
			if (!igen.spawned && !igen.isSpawning)
			{
				islandsCurrentlySpawning++;
				if (isCenterIsland && GameOptionsMaster.instance.fastLoadMode)
				{
					igen.OnSpawnCompleteObserver += this.OnFirstIslandGenDone;
				}

				_islands[gridLoc].Run();
			}
			// A centre island still spawning from an earlier ring spawns the rest once it is done.
			else if (igen.isSpawning && isCenterIsland && GameOptionsMaster.instance.fastLoadMode)
			{
				igen.OnSpawnCompleteObserver += this.OnFirstIslandGenDone;
			}
		}
	} 

	/// <summary>
	/// Cell (0,0) always takes the home island, or nothing when dontSpawnHomeIsland is set; other
	/// cells take their kind's prefab. The test on cons uses Unity's object truth test, which is
	/// false for null or destroyed objects.
	/// </summary>
	GameObject GetPrefabForGridLoc(GridPosition gridLoc)
	{
		if (gridLoc == GridPosition.zero)
		{
			if (dontSpawnHomeIsland)
			{
				return null;
			}
			return homeIsland;
		}

		IslandSpawnConstraints cons = GetConstraintsForGridLoc(gridLoc);
		if (cons && cons.islandGenPrefab)
		{
			return cons.islandGenPrefab;
		}
		return null;
	}

	/// <summary>
	/// Detaches first, so later completions of the same generator start no extra pass. The pass
	/// uses _gridPosCache, the centre of the latest spawn pass.
	/// </summary>
	void OnFirstIslandGenDone(IslandGenerator igen)
	{
		igen.OnSpawnCompleteObserver -= OnFirstIslandGenDone;

		// once spawned, spawn all others
		SpawnRemainingIslandsAroundGridLoc(_gridPosCache);
	}

	#region Get Threshhold
	
	// y = 1 - u * exp( -b * pow( x, k ) );
	float Threshhold(int x, int y)
	{
		// t = c + (1 - c)(1 - e^(-b·d^k)), with c = inverseIslandChance, b = dropoffFactor, k =
		// squish and d the cell's distance from (0,0); t starts at c and approaches 1.
		Vector2 v = new Vector2(x, y);
		float dist = v.magnitude;

		float threshhold = (1f - Mathf.Exp(-dropoffFactor * Mathf.Pow(dist, squish)))
			*(1f - inverseIslandChance);
		threshhold += inverseIslandChance;

        if (threshhold > maxThreshold)
        {
            threshhold = maxThreshold;
        }

		return threshhold;
	}
	#endregion

    /// <summary>
    /// Despawns generators more than islandSpawnDistance + 1 cells from the player, which leaves
    /// one cell of margin past the spawn square. The distance is taken from the island object's own
    /// cell, so all keys of a size-2 island agree; entries stay in the dictionary.
    /// </summary>
    void DespawnFarIslands()
    {
        int islandSpawnDist = GameOptionsMaster.instance.islandSpawnDistance+1;

        foreach (KeyValuePair<GridPosition, IslandGenerator> kv in _islands)
        {
            // Skips destroyed generators, which Unity's null test treats as null.
            if (kv.Value != null)
            {
                Vector3 curIslandPos = kv.Value.transform.GetVirtualPosition();
                GridPosition curIslandGridPos = WorldToGrid(curIslandPos);
                GridPosition playerPos = GetPlayerGridLoc();

                int dist = curIslandGridPos.Distance(playerPos);
                if (dist > islandSpawnDist)
                {
                    kv.Value.DespawnIsland();
                }
            }
        }
    }


  
	void OnDestroy()
	{
		instance = null;
	}
}
