using UnityEngine;

public class MaxFloatTest : MonoBehaviour {

	/// <summary>
	/// Floats hold every integer only up to 16777216, and this start value is below that.
	/// </summary>
	public float startseed = 10000000;
	
	// Use this for initialization
	void Start () {
	
	}
}
