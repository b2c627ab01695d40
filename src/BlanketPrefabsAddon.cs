using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
//Used to spawn trees, foliage, and other objects evenly across an area with control over where they can spawn
public class BlanketPrefabsAddon : IslandGenPossibleNode
{
    public GameObject prefab;

    //Spawn conditions
    public float radius;              //The distance from this object other objects must keep
    public float minAltitude;         //Minimum height the object can spawn at
    public float steepnessThreshold;  //Maximum steepness of the terrain the object can spawn on
    public float yOffset;             //Offset of the object from the terrain's surface
    public bool usePerlinMask;
    public PerlinNoiseParameters perlinParams;
    public BlanketPrefabsAddon[] exclusiveBlankets;    //Which blankets this one can't share similar positions with

    //Lean properties
    public bool markAsUnwalkable = true;
    public float leanScalar = 5f;
    public float spread = 5f;         //Object rows and columns created every "spread" units
    public float scatter = 2f;        //Object moves maximum "scatter" units in either the x or z direction
    public float perlinThreshold = 0.3f;
    /// <summary>
    /// Grid of candidates; a location of Vector3.zero marks an empty cell.
    /// </summary>
    public LocRot[,] spawnPositions;

    private TerrainData _terrainData;
    protected RandomLibraryIterator _rand;
    private RecycleBin _bin;
    private TerrainDataWrapper _tDataWrapper;
    private int _rowCount;
    protected Transform _prefabFolder;
    protected IslandGenerator _islandGen;
    public bool didSpawn = false;
    public bool exclusiveWithAncestors = true;      //Exclude BlanketPrefabsAddons on this object's ancestors
    public int despawnsPerFrame = 100;

    
    protected override void OnUnRun()
    {
        var children = new List<GameObject>();
        // Children are collected first because the despawn coroutine removes them over several
        // frames.
        foreach (Transform child in _prefabFolder) 
        {
            children.Add(child.gameObject);
        }
        StartCoroutine(DespawnCoroutine(children.ToArray()));
    }
    

    protected override void OnRun()
    {
        // Without a prefab no bin exists, so finalize and despawn need a subclass that does not
        // use _bin.
        if (prefab)
            _bin = RecycleBinManager.GetRecycleBin(prefab);

        _islandGen = IslandGenerator.Get(this);
        _terrainData = _islandGen.terrainData;
        GenerateSpawnLocations();
    }

    protected override void OnFinalize()
    {
        if (spawnPositions == null)
        {
            print("spawn positions doesn't exist for " + name);
            return;
        }

        var navGrid = _islandGen.terrainTransform.GetComponent<NavGrid>();
        var epScript = islandGenScript.GetComponent<ExclusivePositions>();
        if(epScript)
        {
            foreach (LocRot tree in spawnPositions)
            {
                if (epScript.DoesPositionConflict(tree.location, radius))
                    tree.location = Vector3.zero;
            }
        }

        foreach (LocRot tree in spawnPositions)
        {
            if (tree.location != Vector3.zero)
            {
                // Spawns are queued on the bin rather than created at once.
                _bin.AddToQueue(tree.location, tree.rotation, _prefabFolder);
                if (markAsUnwalkable)
                {
                    if (!navGrid)
                        print("no nav grid");
                    if (tree == null)
                        print("no tree");

                    // Stored locations are local to this object, so they go through world space to
                    // virtual space before being passed to the nav grid.
                    var globalPos = transform.TransformPoint(tree.location);
                    var virtualPos = VirtualPosition.WorldToVirtual(globalPos);
                    // Without a nav grid there is nothing to mark, and the spawns still go on.
                    if (navGrid)
                        navGrid.MarkArea(virtualPos, radius, false);
                }
            }
        }
    }

    /// <summary>
    /// Reports whether any stored spawn lies within radiusAroundLoc plus this blanket's own radius
    /// of localPosition. Only the local position is used for the test.
    /// </summary>
    public bool PrefabsInArea(Vector2 localPosition, Vector2 globalPosition, float radiusAroundLoc)
    {
        if (spawnPositions == null)
        {
            return false;
        }

        //Get the potential range of spawn positions that are within the radiusAroundLoc
        var posRange = PotentialSpawnPosIndexRangeInArea(localPosition, radiusAroundLoc);

        // Only the index window that could hold a point within reach is scanned instead of the
        // whole grid.
        for (int j = (int)posRange.yMin; j <= (int)posRange.yMax; j++)
        {
            for (int i = (int)posRange.xMin; i <= (int)posRange.xMax; i++)
            {
                Vector2 treePosition = new Vector2(spawnPositions[i, j].location.x, spawnPositions[i, j].location.z);
                float sqrDist = (treePosition - localPosition).sqrMagnitude;
                // Compared as squared distances to avoid a square root; for radii 2 and 3 the
                // limit is 25.
                float radSum = (radiusAroundLoc + radius);
                if (sqrDist < (radSum * radSum))
                {
                    return true;
                }
            }
        }
        return false;
    }

    public void RemoveSpawnsInArea(Vector2 localPosition, float radiusAroundLoc)
    {
        //Get the potential range of tree positions that are within the radiusAroundLoc
        var posRange = PotentialSpawnPosIndexRangeInArea(localPosition, radiusAroundLoc);

        for (int j = (int)posRange.yMin; j <= (int)posRange.yMax; j++)
        {
            for (int i = (int)posRange.xMin; i <= (int)posRange.xMax; i++)
            {
                Vector2 treePosition = new Vector2(spawnPositions[i, j].location.x, spawnPositions[i, j].location.z);
                float sqrDist = (treePosition - localPosition).sqrMagnitude;
                float radSum = (radiusAroundLoc + radius);
                if (sqrDist < (radSum * radSum))
                {
                    // Zeroing marks the cell empty, so finalize skips it.
                    spawnPositions[i, j].location = Vector3.zero;
                }
            }
        }
    }

    private void GenerateSpawnLocations()
    {
        // Uses the virtual position for seeding and noise so results depend on the island's
        // logical place, not its current transform.
        var islandPos = transform.GetVirtualPosition();

        _rand = new RandomLibraryIterator(islandPos.x, islandPos.z);
        _tDataWrapper = new TerrainDataWrapper(_terrainData);

        SaltLoom.RunAsync(() =>
        {
            // A square grid sized from the x dimension; for example 200 units with spread 5 gives
            // 40 rows.
            _rowCount = Mathf.FloorToInt(_tDataWrapper.dimensions.x / spread);
            spawnPositions = new LocRot[_rowCount, _rowCount];

            //Loop through x and z coordinates every "spread" units, add "scatter" to each point
            for (int j = 0; j < _rowCount; j++)
            {
                for (int i = 0; i < _rowCount; i++)
                {
                    Vector2 randShift = new Vector2(_rand.Next() * scatter, _rand.Next() * scatter);      
                    float xLoc = (float)i / _rowCount * _tDataWrapper.dimensions.x + randShift.x;     //x coordinate within the terrain data
                    float zLoc = (float)j / _rowCount * _tDataWrapper.dimensions.x + randShift.y;     //z coordinate within the terrain data

                    Vector2 gridLoc = HeightmapCalculator.LocalToGrid(new Vector2(xLoc, zLoc), _tDataWrapper);
                    Vector2 heightSlope = HeightmapCalculator.GetLocalHeightAndSlope(_tDataWrapper, gridLoc.x, gridLoc.y);

                    float perlinValue;
                    if (usePerlinMask)
                        perlinValue = perlinParams.SampleNormalizedNoise(xLoc + islandPos.x, zLoc + islandPos.z);
                    else
                        perlinValue = -1;
                    
                    Vector2 spawnGlobalPos = new Vector2(xLoc + islandPos.x, zLoc + islandPos.z);
                    Vector2 spawnLocalPos = new Vector2(xLoc, zLoc);
                    // Exclusive blankets are checked only if they have already spawned; blankets
                    // running later are not checked here.
                    if (heightSlope.x > minAltitude && heightSlope.y < steepnessThreshold && perlinValue < perlinParams.threshold && NoExclusiveBlanketPrefabsInArea(spawnLocalPos, spawnGlobalPos))
                    {
                        Vector3 randomRotation = new Vector3(_rand.NextNormalDistribution() * leanScalar, _rand.NextNormalized() * 360, _rand.NextNormalDistribution() * leanScalar);  //make trees lean slightly and face in a random direction
                        // Stored relative to this object, with yOffset lifting the prefab off the
                        // surface.
                        spawnPositions[i, j] = new LocRot(new Vector3(spawnLocalPos.x, heightSlope.x + yOffset, spawnLocalPos.y), randomRotation);      
                    }
                    else
                        spawnPositions[i, j] = new LocRot(Vector3.zero, Vector3.zero);
                }
            }

            // RunComplete touches Unity objects and child addons, so it is posted to the main
            // thread.
            SaltLoom.QueueOnMainThread( () =>
            {
                RunComplete();
            });
        });
    }

    /// <summary>
    /// Frame-sliced version of the same generation, yielding when the performance budget runs out.
    /// </summary>
    private IEnumerator GenerateSpawnLocationsCoroutine()
    {
        var islandPos = transform.GetVirtualPosition();

        _rand = new RandomLibraryIterator(islandPos.x, islandPos.z);
        _tDataWrapper = new TerrainDataWrapper(_terrainData);

        _rowCount = Mathf.FloorToInt(_tDataWrapper.dimensions.x / spread);
        spawnPositions = new LocRot[_rowCount, _rowCount];

        //Loop through x and z coordinates every "spread" units, add "scatter" to each point
        for (int j = 0; j < _rowCount; j++)
        {
            for (int i = 0; i < _rowCount; i++)
            {
                Vector2 randShift = new Vector2(_rand.Next() * scatter, _rand.Next() * scatter);      
                float xLoc = (float)i / _rowCount * _tDataWrapper.dimensions.x + randShift.x;     //x coordinate within the terrain data
                float zLoc = (float)j / _rowCount * _tDataWrapper.dimensions.x + randShift.y;     //z coordinate within the terrain data

                Vector2 gridLoc = HeightmapCalculator.LocalToGrid(new Vector2(xLoc, zLoc), _tDataWrapper);
                Vector2 heightSlope = HeightmapCalculator.GetLocalHeightAndSlope(_tDataWrapper, gridLoc.x, gridLoc.y);

                float perlinValue;
                if (usePerlinMask)
                    perlinValue = perlinParams.SampleNormalizedNoise(xLoc + islandPos.x, zLoc + islandPos.z);
                else
                    perlinValue = -1;

                Vector2 spawnGlobalPos = new Vector2(xLoc + islandPos.x, zLoc + islandPos.z);
                Vector2 spawnLocalPos = new Vector2(xLoc, zLoc);
                if (heightSlope.x > minAltitude && heightSlope.y < steepnessThreshold && perlinValue < perlinParams.threshold && NoExclusiveBlanketPrefabsInArea(spawnLocalPos, spawnGlobalPos))
                {
                    Vector3 randomRotation = new Vector3(_rand.NextNormalDistribution() * leanScalar, _rand.NextNormalized() * 360, _rand.NextNormalDistribution() * leanScalar);  //make trees lean slightly and face in a random direction
                    spawnPositions[i, j] = new LocRot(new Vector3(spawnLocalPos.x, heightSlope.x + yOffset, spawnLocalPos.y), randomRotation);      
                }
                else
                    spawnPositions[i, j] = new LocRot(Vector3.zero, Vector3.zero);

                if(!PerformanceMaster.PermissionForOperation())
                    yield return null;
            }
        }
        RunComplete();
    }

    /// <summary>
    /// Returns true if there are no blanketprefabsaddons on this island in the area that have this property
    /// </summary>
    private bool NoExclusiveBlanketPrefabsInArea(Vector2 localPosition, Vector2 globalPosition)
    {
        foreach(BlanketPrefabsAddon blanket in exclusiveBlankets)
        {
            if(blanket.didSpawn)
            {
                if (blanket.PrefabsInArea(localPosition, globalPosition, radius))
                    return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Returns the index range of potential spawn positions within spawnPositions that are within checkRadius units of localPosition 
    /// </summary>
    private Rect PotentialSpawnPosIndexRangeInArea(Vector2 localPosition, float checkRadius)
    {
        // Converts local units to grid indices; 40 rows over 200 units gives 0.2 cells per unit.
        var ratio = _rowCount / _tDataWrapper.dimensions.x;
        Vector2 tdPositionTransform = new Vector2(localPosition.x * ratio, localPosition.y * ratio);
        // Scatter and radius are added unscaled, so the index window is wider than the exact
        // reach.
        float checkRadTransformed = (scatter + checkRadius);
        int xmin = Mathf.Clamp(Mathf.FloorToInt(tdPositionTransform.x - checkRadTransformed), 0, _rowCount - 1);        // Get the indices of the points in the 
        // Adding 1 covers points scattered forward from the cell below; all bounds are clamped to
        // the grid.
        int xmax = Mathf.Clamp(Mathf.FloorToInt(tdPositionTransform.x + checkRadTransformed) + 1, 0, _rowCount - 1);    // tree spawn array within the checkradius
        int ymin = Mathf.Clamp(Mathf.FloorToInt(tdPositionTransform.y - checkRadTransformed), 0, _rowCount - 1);
        int ymax = Mathf.Clamp(Mathf.FloorToInt(tdPositionTransform.y + checkRadTransformed) + 1, 0, _rowCount - 1);

        return new Rect(xmin, ymin, xmax - xmin, ymax - ymin);          //Note: Need to use localPosition when doing operations involving actual world position
    }

    protected virtual IEnumerator DespawnCoroutine(GameObject[] gameObjects)
    {
        for (int i = 0; i < gameObjects.Length; i++)
        {
            _bin.Remove(gameObjects[i]);
            if (!PerformanceMaster.PermissionForOperation(PerformanceMaster.OperationType.Fast))
                yield return null;
        }
    }

    /// <summary>
    /// Frame-sliced version of OnFinalize.
    /// </summary>
    private IEnumerator FinalizeCoroutine()
    {
        if (spawnPositions == null)
        {
            print("spawn positions doesn't exist for " + name);
            yield break;
        }

        var navGrid = _islandGen.terrainTransform.GetComponent<NavGrid>();
        var epScript = islandGenScript.GetComponent<ExclusivePositions>();
        if (epScript)
        {
            foreach(LocRot tree in spawnPositions)
            {
                if (epScript.DoesPositionConflict(tree.location, radius))
                    tree.location = Vector3.zero;
                if (!PerformanceMaster.PermissionForOperation())
                    yield return null;
            }
        }

        foreach(LocRot tree in spawnPositions)
        {
            if(tree.location != Vector3.zero)
            {
                _bin.AddToQueue(tree.location, tree.rotation, _prefabFolder);
                if(markAsUnwalkable)
                {
                    if (!navGrid)
                        print("no nav grid");
                    if (tree == null)
                        print("no tree");

                    var globalPos = transform.TransformPoint(tree.location);
                    var virtualPos = VirtualPosition.WorldToVirtual(globalPos);
                    // Without a nav grid there is nothing to mark, and the spawns still go on.
                    if (navGrid)
                        navGrid.MarkArea(virtualPos, radius, false);
                }
            }
            if (!PerformanceMaster.PermissionForOperation())
                yield return null;
        }
    }

    public override void Start()
    {
        base.Start();
        // Holds every spawned prefab so OnUnRun can find and despawn them.
        _prefabFolder = new GameObject("PrefabFolder").transform;
        _prefabFolder.parent = transform;
        _prefabFolder.localPosition = Vector3.zero;

        if(exclusiveWithAncestors)
            exclusiveBlankets = transform.GetComponentsInAncestors<BlanketPrefabsAddon>();
    }
}
