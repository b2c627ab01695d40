/*
 * Spawns copies of prefab at the inherited chosen locations. Start makes a PrefabFolder child to
 * hold them, and OnFinalize queues each instance with InstantiateQueue. OnUnRun destroys the
 * folder's children over several frames.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
	
public class SpawnPrefabAddon : LocationChooserAddon {
  public GameObject prefab;
  public float scaleNormalDistScalar;
  private Transform _prefabFolder;
  
  protected override void OnRun() {
	  GenerateLocations();
  }
  
  protected override void OnFinalize() {
    RandomLibraryIterator rand = islandGenScript.randomIterator;
	  foreach(LocRot locRot in _spawnPointLocRots) {
      if(locRot.location != Vector3.zero) {
        Vector3 scale = prefab.transform.localScale;
        if(scaleNormalDistScalar != 0f) {
          // Example: scalar 0.1 and a normal sample of 1.5 give a factor of 1.15; a scalar of zero
          // skips the random draw.
          float scaleFactor = 1f + rand.NextNormalDistribution() * scaleNormalDistScalar;
          scale *= scaleFactor;
        }
        InstantiateQueue.Enqueue(prefab, _prefabFolder, locRot.location, locRot.rotation, scale, Space.Self);
      }
    }
  }
  
  protected override void OnUnRun() {
    // Children are gathered first so the folder is not enumerated while its children are
    // destroyed.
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
  
  protected IEnumerator DespawnCoroutine(GameObject[] gameObjects) {
    for(int i = 0; i < gameObjects.Length; i++) {
      Destroy(gameObjects[i]);
      // Yields a frame whenever PerformanceMaster refuses another destroy.
      if(!PerformanceMaster.PermissionForOperation(PerformanceMaster.ExpensiveOperations.Destroys)) {
        yield return null;
      }
    }
  }
}
