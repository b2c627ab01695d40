/*
 * Prints the child count and each direct child's name, not deeper descendants.
 */
using UnityEngine;

public class TransformChildTest : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		print ("child count is "+transform.childCount);
		
		for(int i=0;i<transform.childCount;i++){
			print(transform.GetChild(i).name);
		}
	}
}
