using UnityEngine;

public class WellenorLearning : MonoBehaviour {

    public Vector3 velocity;
		
	// Update is called once per frame
	void Update () {
		// Scaling by deltaTime keeps speed in units per second regardless of frame rate.
		transform.position = transform.position + velocity*Time.deltaTime;
	}
}
