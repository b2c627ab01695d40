using UnityEngine;
using System;

//Use this instead of collision checks

/// <summary>
/// Use this script over collider collision methods for large scale collision reporting
/// Uses the distance and max speed capabilities of objects to determine the amount of time before the next position check of the two
/// Saves Huge amounts of processing time for collision of many objects with non differentiating collision based forces
/// </summary>

public class RangeChecker : MonoBehaviour
{
	public float lastWaitTime = 0;
	public float lastDistance = 0;
	public Transform object1;
	public Transform object2;
	public float criticalDistance;
	private float _maxSpeed = 0;
	public Action closeCallback;
	public Action farCallback;
	private bool _isClose = false;

	/// <summary>
	/// Zero is treated as 1 so the wait computation never divides by zero.
	/// </summary>
	public float maxSpeed
	{
		get
		{
			if(_maxSpeed == 0)
				return 1;
			else
				return _maxSpeed;
		}
		set
		{
			_maxSpeed = value;
		}
	}

	public void Initialize(Transform obj1, Transform obj2, float criticalDistance, float maxSpeed, Action closeCallback, Action farCallback)
	{
		object1 = obj1;
		object2 = obj2;
		this.criticalDistance = criticalDistance;
		this.maxSpeed = maxSpeed;
		this.closeCallback = closeCallback;
		this.farCallback = farCallback;
		Invoke("DistanceCheck", 0);
	}

	/// <summary>
	/// Callbacks fire only on a change of side; then the next check is scheduled by how long the
	/// gap to the critical distance takes to close.
	/// </summary>
	public void DistanceCheck ()
	{
		float dist = Vector3.Distance(object1.position, object2.position);
		lastDistance = dist;
		if(dist > criticalDistance && _isClose)
		{
			farCallback();
			_isClose = false;
		}
		else if(dist <= criticalDistance && !_isClose)
		{
			closeCallback();
			_isClose = true;
		}
		// Example: distance 30, critical 10, max speed 4 gives 20/4 = 5 seconds; the wait is
		// always held between 1 and 50 seconds.
		float distToCrit = Mathf.Abs(dist - criticalDistance);
		float wait = distToCrit/maxSpeed;
		lastWaitTime = wait;
		Invoke("DistanceCheck", Mathf.Clamp(wait, 1, 50));
	}
}
