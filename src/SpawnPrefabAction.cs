/*
 * Spawns a prefab at the point given by GetLocation, which subclasses may override. It then
 * parents the new object to this one, can drop it onto physical ground, and finally adds the
 * offset.
 */
using UnityEngine;

public class SpawnPrefabAction : MonoBehaviour, IAction {
	public GameObject prefab;
	public Transform location;
	public Vector3 offset;

	public bool placeOnSolidGround;
	
	public bool DoAction(object o) {

		Vector3 loc = GetLocation();
		// Exactly Vector3.zero counts as having no location, which also refuses a real spawn point
		// at the world origin.
		if(loc == Vector3.zero) {
			Debug.LogError(name + ": invalid spawn location", this);
			return false;
		}

		//Spawn the craziest hero the world has ever seen
		GameObject craziestHero = (GameObject)GameObject.Instantiate(prefab, loc, Quaternion.identity);

		craziestHero.transform.parent = transform;
		
		//Spawn that bad boi on the ground
		if(placeOnSolidGround) {
			PlaceOnSolidGround(craziestHero.transform);
		}
	
		//Add that offset, baby ;))
		craziestHero.transform.position += offset;
		
		return true;
	}
	public void PlaceOnSolidGround(Transform t) {
		RaycastHit hit;
		// Casts down from 1000 units above the object, so ground beneath its starting point is
		// found; with no hit the position stays as it was.
		if(Physics.Raycast(t.position+new Vector3(0f,1000f,0f),-Vector3.up, out hit, Mathf.Infinity, LayerMaskMaster.GetMask(LayerMaskType.Physical))) {
			t.position = hit.point;
		}
	}
	
	protected virtual Vector3 GetLocation() {
		
		Vector3 loc;
		
		if(location == null) {
			loc = transform.position;
		}
		else {
			loc = location.position;
		}

		return loc;
	}
}
