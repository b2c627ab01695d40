/*
 * Scatters trees over an island's terrain in two phases driven by the addon graph. When the addon
 * runs, a worker thread walks a square grid over the terrain and shifts each point at random. It
 * keeps a point only if its height, slope and noise sample pass the thresholds. Results land in
 * treePositions, and RunComplete is queued back on the main thread. At finalize, each kept point
 * gets a tree from a recycle bin with a random lean and heading, and OnIslandDespawn destroys
 * every tree placed.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]

//Create a blanket of trees on the ground that grow naturally on the terrain.
public class AddTreesAddon : Addon 
{
    public bool AddonEnabled = true;
    public GameObject treePrefab;
    public float leanScalar = 5f;
    public float treeSpread = 5f;         //Tree rows and columns created every "treeSpread" units
    public float treeScatter = 2f;        //Trees move maximum "treeScatter" units in either the x or z direction
    public float lowerTreeLine;
    public float steepnessThreshold;
    public float perlinThreshold = 0.3f;
    public PerlinNoiseParameters perlinParams;
    private TerrainData _terrainData;
    private List<GameObject> _details = new List<GameObject>();
    /// <summary>
    /// Filled by GenerateTrees2; a location of Vector3.zero marks a grid cell with no tree, and
    /// OnFinalize skips such cells.
    /// </summary>
    public TreeLocRot[,] treePositions;
    /// <summary>
    /// Created in GenerateTrees2 and drawn from again in OnFinalize, so finalizing before a run
    /// leaves it null.
    /// </summary>
    private RandomLibraryIterator _rand;

    public class TreeLocRot
    {
        public Vector3 location, rotation;
        public TreeLocRot(Vector3 loc, Vector3 rot) { this.location = loc; this.rotation = rot; }
        public TreeLocRot() { }
    }

    public void OnIslandDespawn()
    {
        // Iterates over a copy of the list, then clears the list.
        foreach (var tree in _details.ToArray())
            Destroy(tree);
        _details.Clear();
    }

    public override void OnRunAddon()
    {
        if (!AddonEnabled) return;

        _terrainData = IslandGenerator.Get(this).terrainData;

        GenerateTrees2();
    }

    public override void OnFinalize()
    {
        foreach (TreeLocRot tree in treePositions)
        {
            if (tree.location == Vector3.zero) continue;
            var bin = RecycleBinManager.GetRecycleBin(treePrefab);
            // Placed with no rotation first; the lean and heading set two lines below replace it.
            var newTree = bin.Add(tree.location, Quaternion.identity);

            var newRotation = new Vector3(_rand.NextNormalDistribution() * leanScalar, _rand.NextNormalized() * 360, _rand.NextNormalDistribution() * leanScalar);  //make trees lean slightly and face in a random direction
            newTree.transform.eulerAngles = newRotation;
            _details.Add(newTree);

        }
    }

    void GenerateTrees2()
    {
        _rand = new RandomLibraryIterator(transform.position.x, transform.position.y);
        var islandPos = transform.position;
        TerrainDataWrapper tdataWrapper = new TerrainDataWrapper(_terrainData);

        SaltLoom.RunAsync(() =>
        {
            // Both grid axes use dimensions.x, so the grid is rowCount by rowCount; for example, a
            // width of 100 with treeSpread 5 gives 20 rows and 20 columns.
            int rowCount = Mathf.FloorToInt(tdataWrapper.dimensions.x / treeSpread);
            treePositions = new TreeLocRot[rowCount, rowCount];

            //Loop through x and z coordinates every "treeSpread" units, add "treeScatter" to each point
            for (int y = 0; y < rowCount; y++)
            {
                for (int x = 0; x < rowCount; x++)
                {
                    Vector2 randShift = new Vector2(_rand.Next() * treeScatter, _rand.Next() * treeScatter);      
                    // In that 20-row grid, cell (3, 4) starts at x = 3/20*100 = 15 and z = 20,
                    // before the random shift is added.
                    float xLoc = (float)x / rowCount * tdataWrapper.dimensions.x + randShift.x;     //x coordinate within the terrain data
                    float zLoc = (float)y / rowCount * tdataWrapper.dimensions.x + randShift.y;     //z coordinate within the terrain data

                    Vector2 gridLoc = HeightmapCalculator.LocalToGrid(new Vector2(xLoc, zLoc), tdataWrapper);
                    Vector2 heightSlope = HeightmapCalculator.GetLocalHeightAndSlope(tdataWrapper, gridLoc.x, gridLoc.y);

                    float perlinValue = perlinParams.SampleNoise(xLoc + islandPos.x, zLoc + islandPos.z);

                    if (heightSlope.x > lowerTreeLine && heightSlope.y < steepnessThreshold && perlinValue < perlinParams.threshold)      
                    {
                        // Kept positions are offset by the island's position, unlike the
                        // terrain-local xLoc and zLoc used for sampling.
                        treePositions[x, y] = new TreeLocRot(new Vector3(xLoc + islandPos.x, heightSlope.x + islandPos.y, zLoc + islandPos.z), Vector3.zero);
                    }
                    else
                        treePositions[x, y] = new TreeLocRot(Vector3.zero, Vector3.zero);
                }
            }

            // Completion is posted back to the main thread so child addons start only after every
            // cell has been written.
            SaltLoom.QueueOnMainThread(() =>
            {
                RunComplete();
            });
        });
    }
}
