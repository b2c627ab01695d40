/*
 * Spawns a mix of prefabs at the blanket positions computed by its base class. Finalizing first
 * clears positions that conflict with registered exclusive positions and optionally narrows the
 * prefab list. For each remaining position it queues an instantiation of a randomly chosen prefab
 * under the prefab folder and can mark the spot unwalkable on the nav grid. Despawning destroys
 * the objects across frames.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//Used to spawn trees, foliage, and other objects evenly across an area with control over where they can spawn
public class BlanketPrefabMultiAddon : BlanketPrefabsAddon
{
    public GameObject[] prefabs;
    public int onlyPickNumber;

    protected override void OnFinalize()
    {
        print("finalizing multitree");

        if (spawnPositions == null)
        {
            print("spawn positions doesn't exist for " + name);
            return;
        }

        if (prefabs == null || prefabs.Length <= 0)
            return;

        var navGrid = _islandGen.terrainTransform.GetComponent<NavGrid>();
        var epScript = islandGenScript.GetComponent<ExclusivePositions>();
        if (epScript)
        {
            foreach (LocRot tree in spawnPositions)
            {
                // A cleared position becomes Vector3.zero, the marker for no spawn, and stays
                // cleared in spawnPositions.
                if (epScript.DoesPositionConflict(tree.location, radius))
                    tree.location = Vector3.zero;
            }
        }

        //Pick only "onlyPickNumber" prefabs.
        var spawnPrefabs = new List<GameObject>();
        // Picks without repetition: with 5 prefabs and onlyPickNumber 2, two distinct prefabs are
        // drawn, while 0, or 5 or more, keeps all 5.
        if (onlyPickNumber > 0 && onlyPickNumber < prefabs.Length)
        {
            var prefabList = new List<GameObject>();
            prefabList.AddRange(prefabs);
            for(int chosenPrefab = 0; chosenPrefab < onlyPickNumber; chosenPrefab++)
            {
                int randPrefab = _rand.NextRange(0, prefabList.Count - 1);
                spawnPrefabs.Add(prefabList[randPrefab]);
                prefabList.RemoveAt(randPrefab);
            }
        }
        else
            spawnPrefabs.AddRange(prefabs);

        foreach (LocRot tree in spawnPositions)
        {
            if (tree.location != Vector3.zero)
            {
                // Each position draws its own prefab from the chosen list.
                int randPrefab = _rand.NextRange(0, spawnPrefabs.Count - 1);
                InstantiateQueue.Enqueue(spawnPrefabs[randPrefab], _prefabFolder, tree.location, tree.rotation);
                if (markAsUnwalkable)
                {
                    if (!navGrid)
                        print("no nav grid");
                    if (tree == null)
                        print("no tree");
                    // Stored locations are local to this object; the nav grid takes virtual ones.
                    // Without a nav grid there is nothing to mark, and the spawns still go on.
                    if (navGrid)
                        navGrid.MarkArea(transform.VirtualTransformPoint(tree.location), radius, false);
                }
            }
        }
    }

    protected override IEnumerator DespawnCoroutine(GameObject[] gameObjects)
    {
        for (int i = 0; i < gameObjects.Length; i++)
        {
            Destroy(gameObjects[i]);
            // Yields a frame whenever a fast operation is refused, spreading the destroys across
            // frames.
            if(!PerformanceMaster.PermissionForOperation(PerformanceMaster.OperationType.Fast))
                yield return null;
        }
    }
}
