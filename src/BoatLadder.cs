using UnityEngine;

/// <summary>
/// Item used to board a boat.
/// </summary>

public class BoatLadder : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	
	#region Physics Callbacks
	
	/// <summary>
	/// Raises the trigger enter event.
	/// </summary>
	/// <param name="other">Other.</param>
	void OnTriggerEnter(Collider other)
	{
		// This only logs which collider entered; it does no boarding.
		print ("On ladder " + other.name);
	}
	
	#endregion
}
