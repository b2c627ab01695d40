using UnityEngine;

/// <summary>
/// Empty component; lifecycle methods have no bodies.
/// </summary>
public class LearningVectorRotatino : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
