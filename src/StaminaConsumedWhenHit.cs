using UnityEngine;

/// <summary>
/// Contains only empty Unity callbacks.
/// </summary>
public class StaminaConsumedWhenHit : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
