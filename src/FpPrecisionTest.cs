using UnityEngine;

public class FpPrecisionTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0)){
			// This uses the default force mode, so the change in velocity depends on the body's
			// mass.
			rigidbody.AddForce(new Vector3(1000,0,0));
		}
		
		print("Velocity: "+rigidbody.velocity);
	}
}
