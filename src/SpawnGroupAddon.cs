/*
 * Places a SpawnGroup at chosen locations. OnRun creates the group from spawnGroupPrefab as a
 * child, then runs the inherited location search. OnFinalize adds a spawn point per location, sets
 * respawn timing and count, and then either loads saved state or spawns for the first time.
 */
using UnityEngine;

public class SpawnGroupAddon : LocationChooserAddon, ISavable {
  
  public float minRespawnHours = 24f;
  public float maxRespawnHours = 72f;
  public float respawnVariance = 6f;
  public int minSpawnCount;
  public int maxSpawnCount;
  public bool respawnEnabled;
  
  public GameObject spawnGroupPrefab;
  
  private SpawnGroup _spawnGroup;
  
  protected override void OnRun() {
    if(!spawnGroupPrefab) {
      Debug.LogError("SpawnGroupAddon needs a SpawnGroup prefab.");
      return;
    }
    // instantiate spawngroup
    GameObject go = Instantiate(spawnGroupPrefab, transform.position, Quaternion.identity) as GameObject;
    go.transform.parent = transform;
    go.transform.localPosition = Vector3.zero;
    _spawnGroup = go.GetComponent<SpawnGroup>();
    if(!_spawnGroup) {
      Debug.LogError("SpawnGroupAddon needs a prefab with a SpawnGroup component");
      return;
    }
    GenerateLocations();
  }
  
  protected override void OnFinalize() {
	  foreach(LocRot locRot in _spawnPointLocRots) {
      if(locRot.location != Vector3.zero) {
        GameObject spawnPoint = new GameObject("spawnPoint");
        Transform tf = spawnPoint.transform;
        
        tf.eulerAngles = locRot.rotation;
        
        tf.parent = _spawnGroup.transform;
        // The group sits at this node's origin, so each location becomes an offset inside the
        // group.
        tf.localPosition = locRot.location;
        
        _spawnGroup.AddSpawnPosition(tf);  
      }
    }
    _spawnGroup.respawnHours = rand.NextRange(minRespawnHours, maxRespawnHours);
    _spawnGroup.respawnVariance = respawnVariance;
    _spawnGroup.maxCount = rand.NextRange(minSpawnCount, maxSpawnCount);
    _spawnGroup.respawnEnabled = respawnEnabled;
    
    // OnLoad only stores the prefix, so it must be called before finalization for saved state to
    // replace the initial spawn.
    if(_loadPrefix != string.Empty) {
      _spawnGroup.OnLoad(_loadPrefix);
    } else {
      _spawnGroup.InitialSpawn();
    }
  }
  
  protected override void OnUnRun() {
    if(_spawnGroup) {
      Destroy(_spawnGroup.gameObject);
    }
  }
  
  /// <summary>
  /// Empty means no load was requested.
  /// </summary>
  private string _loadPrefix = string.Empty;
  public void OnSave(string prefix) {
    if(_spawnGroup) {
      _spawnGroup.OnSave(prefix);
    }
  }
  public void OnLoad(string prefix) {
    _loadPrefix = prefix;
  }
  public void OnDeleteSave(string prefix) {
    if(_spawnGroup) {
      _spawnGroup.OnDeleteSave(prefix);
    }
  }
}
