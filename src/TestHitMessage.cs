using UnityEngine;

public class TestHitMessage : MonoBehaviour {
	public HitMessage hitMessage;
	public HitMessage adder;

	// Use this for initialization
	void Start () {
		// HitMessage's + operator joins both messages, and the result replaces hitMessage.
		hitMessage = hitMessage+adder;
	}

	// Update is called once per frame
	void Update () {

	}
}
