/*
 * Spawns a new copy of the prefab under the player transform on each apply, and destroys the most
 * recently spawned copy on remove.
 */
using UnityEngine;

public class AddPrefabToPlayerAffix : ItemAffix {
    public GameObject prefab ;
    GameObject _addedPrefab ;

    public override void ApplyEffect() {
        _addedPrefab = Instantiate(prefab) as GameObject;
        _addedPrefab.transform.parent = Framework.playerTransform ;
        _addedPrefab.transform.localPosition = Vector3.zero ;
        _addedPrefab.SetActive(true);
    }

    public override void RemoveEffect() {
        Destroy(_addedPrefab);
    }
}
