/*
 * Prints the name of every Transform found by GetComponentsInChildren, which includes this
 * object's own Transform.
 */
using UnityEngine;

public class GetComponentInChildrenRecursiveTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Transform[] transforms = GetComponentsInChildren<Transform>();
		foreach(Transform t in transforms){
			print(t.name);
		}
	}
}
