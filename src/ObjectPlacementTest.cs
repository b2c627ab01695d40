using UnityEngine;

/// <summary>
/// This class has no behaviour because Start is empty.
/// </summary>
public class ObjectPlacementTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
}
