using UnityEngine;

public class Messenger : MonoBehaviour {

	public string message;

	// Use this for initialization
	void Start () {
	
		// Calls the method named by message on every component of this object; with no receiver
		// Unity logs an error.
		SendMessage(message);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	

}
