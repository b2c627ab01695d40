/*
 * Each frame snaps the object's height to the ocean surface at its position, keeping x and z.
 */
using UnityEngine;

public class FloatingBoxTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		float height = OceanMaster.HeightAtGlobalLoc(transform.position);
		transform.position = new Vector3(transform.position.x,height,transform.position.z);
	}
	
	void OnDrawGizmos(){
		Gizmos.color = Color.yellow;
		// The normal is sampled at the reported surface height and drawn ten times longer so it is
		// visible.
		Vector3 normal = OceanMaster.NormalAtGlobalLoc(transform.position,OceanMaster.HeightAtGlobalLoc(transform.position));
		Gizmos.DrawRay(transform.position,normal*10);
	}
}
