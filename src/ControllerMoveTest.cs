using UnityEngine;

public class ControllerMoveTest : MonoBehaviour {
	public float speed = 3;
	public float rotateSpeed = 3;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		CharacterController controller = GetComponent<CharacterController>();
		// SimpleMove applies gravity itself and takes a per-second velocity, so no deltaTime
		// scaling is needed.
		controller.SimpleMove(transform.forward);
	}
}
