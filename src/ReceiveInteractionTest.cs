using UnityEngine;

public class ReceiveInteractionTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Receivers for messages sent by name; no code calls them here.
	/// </summary>
	void Interact()
	{
		print("INTERACTED");
	}
	
	void InteractUp()
	{
		print("Interact Up");
	}
	
	void MouseEnter()
	{
		// Reading renderer.material clones the material for this object only.
		renderer.material.color = Color.blue;
	}
	
	void MouseExit()
	{
		renderer.material.color = Color.white;
	}
}
