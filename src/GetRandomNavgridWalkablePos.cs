using UnityEngine;

/// <summary>
/// Empty; it does nothing yet.
/// </summary>
public class GetRandomNavgridWalkablePos : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
