/*
 * Picks spots of deep enough water around the island and spawns prefab there at sea level.
 * GenerateLocations samples on a worker thread, then completes on the main thread. OnFinalize
 * queues each spot to the prefab's RecycleBin under a PrefabFolder made in Start, and OnUnRun
 * destroys that folder's children over several frames.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnPrefabInWaterAddon : IslandGenPossibleNode {
  public GameObject prefab;
  private Transform _prefabFolder;
  
  public float minDistanceFromCenter = .5f; // parameter from 0 -> 1f
  public float minDepth = 10;  
  public int minSpawnPointCount = 1;
  public int maxSpawnPointCount = 1;
  private int _spawnAttemptsBeforeFailure = 10;
  protected List<LocRot> _spawnPointLocRots = new List<LocRot>();
  
  protected override void OnRun() {
	  GenerateLocations();
  }
  
  protected override void OnFinalize() {
    RecycleBin rBin = RecycleBinManager.GetRecycleBin(prefab);
	  foreach(LocRot locRot in _spawnPointLocRots) {
      if(locRot.location != Vector3.zero) {
        Vector3 scale = new Vector3(1f,1f,1f);
        rBin.AddToQueue(locRot.location, locRot.rotation, scale, _prefabFolder);
      }
    }
  }
  
  protected override void OnUnRun() {
    base.OnUnRun();
    List<GameObject> gameObjects = new List<GameObject>();
    foreach(Transform child in _prefabFolder) {
      gameObjects.Add(child.gameObject);
    }
    StartCoroutine(DespawnCoroutine(gameObjects.ToArray()));
  }
  
  public override void Start() {
    base.Start();
    // make a container for our spawned items
    _prefabFolder = new GameObject("PrefabFolder").transform;
    _prefabFolder.parent = transform;
    _prefabFolder.localPosition = Vector3.zero;
  }
  
  private void GenerateLocations() {
    _spawnPointLocRots = new List<LocRot>();
    TerrainDataWrapper td = new TerrainDataWrapper(islandGenScript.terrainData);
    float gridSize = td.dimensions.x;
    Vector2 islandCenter = new Vector2(gridSize / 2f, gridSize / 2f);
    // Example: a 1000-unit terrain with minDistanceFromCenter 0.5 gives a clear radius of 250 and
    // a validSpawnDistance of 750.
    float actualDistanceFromCenter = minDistanceFromCenter * gridSize / 2f;
    
    RandomLibraryIterator rand = islandGenScript.randomIterator;
    HeightmapCalculator2 hc = islandGenScript.heightmapCalculator;
    
    float seaLevel = OceanMaster.seaLevel;
    
    float validSpawnDistance = gridSize - actualDistanceFromCenter; // the range in which a spot can be chosen
    int spawnPointCount = rand.NextRange(minSpawnPointCount, maxSpawnPointCount);
    
    SaltLoom.RunAsync(()=> {
      for(int i = 0; i < spawnPointCount; i++) {
        // Up to ten tries per point; a point whose tries all land too shallow is skipped.
        for(int attempt = 0; attempt < _spawnAttemptsBeforeFailure; attempt++) {
          // at least actualDistanceFromCenter, no more than gridSize
          Vector2 unitCircularVec = rand.NextInUnitCircle();
          // The random length is added on top of the fixed minimum along the same direction.
          // Example: a unit-circle sample of length 0.4 lands 0.4 * 750 + 250 = 550 units from the
          // center. With the values above, points fall 250 to 1000 units out, which reaches beyond
          // the terrain's own extent.
          Vector2 justMagnitude = unitCircularVec * validSpawnDistance;
          Vector2 minMagnitudeVec = actualDistanceFromCenter * unitCircularVec.normalized;
          
          justMagnitude += minMagnitudeVec;
          justMagnitude += islandCenter;
          
          Vector3 spawnPoint = new Vector3(justMagnitude.x, 0, justMagnitude.y);
          
          // y height does not matter, its actually sampled in the HeightAtLocal method
          float heightAtPoint = hc.HeightAtLocal(spawnPoint);
          // Positive depth means the ground lies below sea level; example: sea level 0 and ground
          // at -25 give a depth of 25, accepted when minDepth is 10.
          float depthAtPoint = seaLevel - heightAtPoint;
          
          if(depthAtPoint >= minDepth) {
            LocRot locRot = new LocRot();
            locRot.rotation = Vector3.zero;
            // y spin
            locRot.rotation += new Vector3(0, rand.NextNormalized() * 360, 0);
            
            // Placed on the water surface rather than at the sampled ground height.
            locRot.location = new Vector3(spawnPoint.x, seaLevel, spawnPoint.z);
            _spawnPointLocRots.Add(locRot);
            
            break;
          }
        }
      }
      SaltLoom.QueueOnMainThread(()=> {
        RunComplete();
      });
    });
  }
  
  protected IEnumerator DespawnCoroutine(GameObject[] gameObjects) {
    for(int i = 0; i < gameObjects.Length; i++) {
      Destroy(gameObjects[i]);
      if(!PerformanceMaster.PermissionForOperation(PerformanceMaster.ExpensiveOperations.Destroys)) {
        yield return null;
      }
    }
  }
}
