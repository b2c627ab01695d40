/*
 * On start, adds the hardcoremode flag to the shared SaveFlags instance.
 */
using UnityEngine;

public class SetHardcoreModeOn : MonoBehaviour {

	void Start () {
	
		SaveFlags.instance.AddFlag("hardcoremode");
		
	}
}
