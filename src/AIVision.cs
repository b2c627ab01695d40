/*
 * Gives an AI a timed, chance-based sight check over every AIVisible in the static registry. Each
 * Update calls Look, which tests range, view angle and line of sight for each visible that is due,
 * then rolls a chance that falls with distance. The first visible to pass is returned as an
 * AIObjectSighting and becomes the target of the AITarget on this object.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ai vision finds visible aivisible and assigns targets
/// </summary>
public class AIVision : MonoBehaviour, IDisableable
{
	public bool debugMode;
	public float acuity = 30;
	public float visionHalfAngle = 80;
	public float camoDetection = 1;
	public Transform eye;

	private static List<AIVisible> _visibles = new List<AIVisible>();
	private float _lastCheckTime;
	private AITarget targetScript;
	
	//chance to see an object is offset by the distance the player is to the vision script
	public float maxDistanceChance = 0.1f; //this is the chance the player is seen at max vis radius
	public float minDistanceChance = 0.9f;
	
	private bool _disabled;
	
	public static void RegisterVisible(AIVisible visible) { _visibles.Add(visible); }
	public static void UnregisterVisible( AIVisible visible) { _visibles.Remove(visible); }
	
	public bool Look(out AIObjectSighting sighting)
	{
		if(disabled)
		{
			sighting = null;
			return false;
		}
		foreach(AIVisible visible in _visibles)
		{
			if(IsTimeToCheck(visible))
			{
				// _lastCheckTime is one value shared by all visibles and is reset at every check,
				// so checking one visible pushes back the checks of the visibles after it.
				_lastCheckTime = Time.time;
				float sqrDistance, maxVisibleDistance;
				if(CheckVisibility(visible, out sqrDistance, out maxVisibleDistance))
				{
					float interpolatedChance = GetInterpolatedChance(sqrDistance, maxVisibleDistance);
					if(UnityEngine.Random.value <= interpolatedChance)
					{
						sighting = new AIObjectSighting(visible);
						return true;
					}
				}
			}
		}
		sighting = null;
		return false;
	}
	
	public bool disabled { get { return _disabled; } set { _disabled = value; } }
	
	void Start()
	{
		targetScript = GetComponent<AITarget>();	
	}
	
	void Update() 
	{
		AIObjectSighting sighting;
		if(Look(out sighting))
		{
			targetScript.target = sighting.visible.transform;
		}
	}
	
	private bool IsTimeToCheck(AIVisible visible)
	{
		// The clamp keeps the divisor above zero. With baseCheckFrequency 0.5, camo 1 and
		// camoDetection 2, a visible is due every 0.5 seconds.
		float visCheckAdjust = camoDetection;
		if(visCheckAdjust < 0.01f)
			visCheckAdjust = 0.01f;
		if(Time.time - _lastCheckTime > visible.GetCheckFrequency() / visCheckAdjust)
		{
			return true;
		}
		return false;
	}
	
	private bool CheckVisibility(AIVisible visible, out float sqrDistance, out float maxVisibleDistance)
	{
		if(debugMode)
			print("checking visibility of " + visible.name);
		maxVisibleDistance = acuity / (visible.GetConcealment() + 1);
		Vector3 direction = visible.transform.position - transform.position;
		sqrDistance = direction.sqrMagnitude;
		if((sqrDistance) > maxVisibleDistance * maxVisibleDistance)
			return false;
		
		float lookAngle = transform.LookAngleXZ( visible.transform.position );
		if(lookAngle > visionHalfAngle)
			return false;
		
		RaycastHit hit;
		LayerMask mask = 4;
		mask = ~mask;
		
		//trees can block by default
		Vector3 raycastOrigin = (eye) ? eye.position : transform.position;
		if(Physics.Raycast(raycastOrigin, direction, out hit, maxVisibleDistance, mask))
		{
			// A ray that hits anything not tagged Player or PlayerPart counts as blocked, while a
			// ray that hits nothing counts as a clear view.
			if(hit.transform.tag != "Player" && hit.transform.tag != "PlayerPart")
				return false;
		}
		return true;		
	}
	
	//chance to see the player is higher when the player is closer to the target
	float GetInterpolatedChance(float sqrDistance, float maxVisibleDistance)
	{
		if(maxVisibleDistance == 0)
			return 0;
		// The lerp factor is a ratio of squares. At 5 of 10 units it is 0.25, so the defaults give
		// 0.9 + (0.1 - 0.9) * 0.25 = 0.7.
		return Mathf.Lerp(minDistanceChance, maxDistanceChance, sqrDistance / (maxVisibleDistance * maxVisibleDistance));
	}

}

public class AIObjectSighting
{
	public AIVisible visible;
	
	public AIObjectSighting(){}
	public AIObjectSighting( AIVisible visible) { this.visible = visible; }
}
