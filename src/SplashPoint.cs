using UnityEngine;

public class SplashPoint : MonoBehaviour
{
	
	#region Monobehaviour Callbacks
	/// <summary>
	/// Raises the start event.
	/// </summary>
	void Start()
	{
		_lastPos = VirtualPosition.WorldToVirtual(transform);
	}
	
	/// <summary>
	/// Raises the update event.
	/// </summary>
	/// 
	private bool _wasUnderwaterLastFrame = true;
	void Update()
	{		
		// Test for any change in
		// underwaterness
		bool isUnderwater = OceanMaster.IsLocUnderwater(transform.position);
		
		// If just changed to below the water
		if(!_wasUnderwaterLastFrame && isUnderwater)
		{
			// Splashes happen only on the transition into the water, never while it stays
			// submerged.
			MakeSplash();
		}
		
		_wasUnderwaterLastFrame = isUnderwater;
	}
	
	/// <summary>
	/// Creates particles splash and begins playing.
	/// </summary>
	void MakeSplash()
	{
		particleSystem.Play ();
	}
	#endregion
	
	#region Private
		/// <summary>
	/// The last position vector.
	/// Used to track resistance forces
	/// </summary>
	Vector3 _lastPos;
	
	/// <summary>
	/// Gets the drag vector.
	/// </summary>
	/// <returns>The drag vector.</returns>
	Vector3 GetDragVector()
	{
		Vector3 delta = VirtualPosition.WorldToVirtual(transform) - _lastPos;
		
		// Only collect drag vector forward (on Z)
		float dot = Vector3.Dot(delta, transform.forward);
		// Backward or sideways movement gives no drag.
		if(dot <= 0)
			return Vector3.zero;
		
		Vector3 proj = Vector3.Project(delta, transform.forward);
		// Drag grows with the square of the forward motion and points the opposite way; a delta of
		// 2 along forward gives a drag of -4 along forward.
		return -proj * proj.magnitude;
	}
	#endregion
}
