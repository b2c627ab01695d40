/*
 * Prints the names of the hitable surfaces, filling the array from descendants only when the
 * inspector left it empty.
 */
using UnityEngine;

public class RecursiveChildFindTest : MonoBehaviour {
	public HitableSurface[] surfaces;
	// Use this for initialization
	void Start () {
		if(surfaces.Length==0){
			surfaces = transform.GetComponentsInChildrenRursively<HitableSurface>();
		}
		
		foreach(HitableSurface h in surfaces){
			print(h.name);
		}
	}
}
