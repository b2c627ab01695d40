using UnityEngine;

public class TurnRudder : MonoBehaviour
{
	#region Public

	public Rigidbody targetRigidbody;

	/// <summary>
	/// Functions just like turning a gun turret
	/// </summary>
	public float rotationSpeed = 1;
	
	/// <summary>
	/// The max angular range
	/// </summary>
	public float maxDegrees = 70;
	
	/// <summary>
	/// How much the Rudder puts physical force on turning the attached object.
	/// </summary>
	public float turnForce = 1;
	
	
	/// <summary>
	/// Gets the current degrees.
	/// </summary>
	/// <value>The current degrees.</value>
	public float currentDegrees{ get{ return _currentDegrees; } }
	
	/// <summary>
	/// Rotate the rudder around
	/// </summary>
	/// <param name="degrees">Degrees.</param>
	/// <returns>If false, rudder is at end of rotation and can't be turned further in that direction</returns>
	public bool Rotate (float degrees)
	{
		// If at the end of rotation, deny
		if(_currentDegrees + degrees > maxDegrees || _currentDegrees + degrees < -maxDegrees)
		{
			// A step that would go past the limit is refused whole, not clamped, so the rudder can
			// stop short of maxDegrees.
			return false;
		}
		
		transform.Rotate (Vector3.up * degrees);
		
		_currentDegrees += degrees;
		
		// Report success
		return true;
	}
	#endregion
	
	#region Private
	
	/// <summary>
	/// Gets the currently rotated degree amount.
	/// This will always be a value between -maxDegrees and maxDegrees.
	/// </summary>
	float _currentDegrees = 0;
	#endregion
	
	#region Monobehaviour Callbacks
	
	/// <summary>
	/// Applies any physical turning forces based on current rudderAngle.
	/// </summary>
	void FixedUpdate()
	{
		if(!targetRigidbody)
			return;
		
		// Torque scales with both the rudder angle and the speed, so a stationary boat does not
		// turn.
		targetRigidbody.AddRelativeTorque( - Vector3.up * _currentDegrees * turnForce * targetRigidbody.velocity.magnitude);
	}
	#endregion
}
