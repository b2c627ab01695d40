using UnityEngine;

public class TurnWheel : MonoBehaviour
{

	public Rigidbody targetRigidbody;

	void Update()
	{
		// Check if mouse wheel is active
		if(isActive)
		{
			float mouseDelta = Input.GetAxis("Mouse X");
			float velocityDelta = mouseDelta * rotationSpeed;
			
			
			// Tell rudder to turn relative to velocity delta
			if(velocityDelta * turnVelocity < 0)
			{
				// A reversal in direction takes effect at once, while the same direction only
				// replaces the velocity when it is larger.
				turnVelocity = velocityDelta;
			}
			else if(Mathf.Abs(velocityDelta) > Mathf.Abs(turnVelocity))
			{
				turnVelocity = velocityDelta;
			}
			
			// Apply positive falloff
			SlowVelocity();
		}
		// Otherwise, bring wheel back to neutural
		else if(rudder.currentDegrees != 0)
		{
			// Bring it to zero
			float targetRestDegrees = 0;

			if(rudder.currentDegrees > 0)
			{
				// The return target grows with the deflection and the speed; at full deflection
				// the lerp gives maxDegrees.
				targetRestDegrees = returnSpeed * targetRigidbody.velocity.magnitude * 
									velocityInfluenceScalar * Mathf.Lerp(rudder.maxDegrees, 0, (1-rudder.currentDegrees / rudder.maxDegrees));
			}
			else if (rudder.currentDegrees < 0)
			{
				targetRestDegrees = returnSpeed * targetRigidbody.velocity.magnitude * 
									velocityInfluenceScalar * Mathf.Lerp(-rudder.maxDegrees, 0, (1-(-rudder.currentDegrees) / rudder.maxDegrees));
			}
			
			// Apply the target degrees offset
			if(turnVelocity > targetRestDegrees)
			{
				// The fixed steps of 0.1 line up with the setter's snap-to-zero threshold.
				turnVelocity-=.1f;
			}
			else if(turnVelocity < targetRestDegrees)
			{
				turnVelocity+=.1f;
			}
		}
		
		// Adjust for time scale, for this frame only, so the kept velocity is not scaled again
		float scaledVelocity = turnVelocity * Time.timeScale;
		
		// Apply results to wheel itself
		if(turnVelocity != 0)
		{
			// The rudder turns opposite to the wheel, scaled down by ratio.
			if(rudder.Rotate(-scaledVelocity * ratio))
			{
				transform.Rotate(0, 0, scaledVelocity);
			}
			else
			{
				// At the rudder limit the wheel bounces back at a tenth of its speed, which is
				// often snapped to zero.
				turnVelocity = -turnVelocity * 0.1f;
			}
		}
	}
	

	/// <summary>
	/// How quickly the rotation slows after stopping.
	/// </summary>
	public float velocityFalloff = .01f;
	
	
	/// <summary>
	/// Slows the velocity.
	/// </summary>
	void SlowVelocity()
	{
		
		// Determine direction
		float dir = 1;
		if(turnVelocity < 0)
		{
			dir=-1;
		}
			
		// Apply value
		turnVelocity-= velocityFalloff * dir * Time.timeScale;
		
	}
	
	/// <summary>
	/// The amount of velocity wheel spins back to neutral a second.
	/// </summary>
	public float returnSpeed = .01f;
	
	/// <summary>
	/// How much velocity gets back weighted by current velocity.
	/// </summary>
	public float velocityInfluenceScalar = 0.1f;

	/// <summary>
	/// Scales mouse movement to turn velocity.
	/// </summary>
	public float rotationSpeed;
	
	#region Interact
	/// <summary>
	/// Called when Interact has been activated on this object.
	/// </summary>
	public void OnInteract()
	{
		isActive = true;
	}
	
	/// <summary>
	/// Called when Interact key has been released on this object.
	/// </summary>
	public void OnInteractUp()
	{
		isActive = false;
	}
	#endregion
	
	#region GameHooks
	public TurnRudder rudder;
	
	/// <summary>
	/// Ratio to scale turn velocity to rudder rotation.
	/// </summary>
	public float ratio=0.1f;
	
	bool _isActive;
	public bool isActive
	{
		get{ return _isActive; }
		
		set{ 
			
			_isActive = value;
			
			if(_isActive)
			{
				// Lock mouse movement
				MouseMaster.LockMouseLook();
			}
			else
			{
				MouseMaster.UnlockMouseLook();
			}
		}
	}
	#endregion
	
	#region Private
	
	/// <summary>
	/// Snaps turnVelocity values below 0.1 in magnitude to 0
	/// </summary>
	float turnVelocity
	{
		get{
			return _turnVelocity;
		}
		
		set{
			// Magnitudes below 0.1 are stored as 0, which stops endless tiny drift.
			if(Mathf.Abs(value) < .1f)
				value = 0;
			
			_turnVelocity = value;
		}
	}
	
	float _turnVelocity=0;
	#endregion
}
