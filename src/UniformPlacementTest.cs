/*
 * Runs in edit mode with an on-screen button; pressing it casts a count-by-count grid of rays
 * along x from this object, stepping spacing in y and z, and places the prefab at each hit facing
 * along the surface normal.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UniformPlacementTest : MonoBehaviour {
	//either left (true) or right (false)
	public bool reverse = false;

	public GameObject prefab;
	
	public float spacing = 0;
	public int count = 0;
	
	
	private void PlacePrefab(){
		// Each press makes a new folder, so repeated presses leave separate sets of placed
		// objects.
		GameObject folder = new GameObject("floatpoint folder");
		
		RaycastHit rayHit;
		
		float direction = 1;
		
		if(reverse){
			direction = -1;
		}
		
		for(int y=0;y<count;y++){
			for(int z=0;z<count;z++){
				Vector3 newPos = new Vector3(transform.position.x, transform.position.y + y*spacing, transform.position.z+z*spacing);
				// Rays that hit nothing are skipped, so count 3 casts 9 rays but may place fewer
				// objects.
				if(Physics.Raycast(newPos, Vector3.right*direction, out rayHit)){
					GameObject placed = Instantiate(prefab,rayHit.point,Quaternion.LookRotation(rayHit.normal,Vector3.up)) as GameObject;
					placed.transform.parent = folder.transform;
				}
			}
		}
	}
	
	private void OnGUI(){
		if(GUI.Button(new Rect(10,10,50,50),"do it")){
			PlacePrefab();
		}
	}
	
	private void OnDrawGizmos(){
		Gizmos.color = Color.magenta;
		
		Gizmos.DrawSphere(transform.position, 0.2f);
	}
}
