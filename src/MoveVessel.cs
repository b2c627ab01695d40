using UnityEngine;

public class MoveVessel : MonoBehaviour
{

	public Rigidbody targetRigidbody;
	
	public float power = 100;
	
	void Start()
	{
		// Try to create a refernece to the attached rigidbody if none is present
		if(!targetRigidbody && rigidbody)
		{
			// Falls back to the Rigidbody on this same object when none was assigned.
			targetRigidbody = rigidbody;
		}
	}

	
	#region Update
	/// <summary>
	/// Main logic loop after setup is complete.
	/// </summary>
	/// 
	
	void Update()
	{
		if(Input.GetKey(KeyCode.PageUp))
		{
			// The force is applied every frame in Update, so thrust depends on frame rate.
			targetRigidbody.AddForceAtPosition(transform.forward * power, transform.position);
		}
	}
	#endregion
}
