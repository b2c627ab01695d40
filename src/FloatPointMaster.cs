/*
 * Gives a rigidbody buoyancy. On each physics step, every registered FloatPoint at or below the
 * ocean surface pushes the body at its own position, along the local wave normal and scaled by
 * depth, plus a drag term.
 */
using UnityEngine;
using System.Collections.Generic;

public class FloatPointMaster : MonoBehaviour
{
	public float upwardForce = 10.0f;
    public float floatPointSpacing = 2.0f;
    public float fpMaxDepth = 2.0f;
    public GameObject testPrefab;
    public float dragScalar = 100.0f;
    
    private Vector3[] _normals;
    private Vector3[] _centers; 
    private Vector3[] _lastPos;
	
	List<FloatPoint> _floatPoints = new List<FloatPoint>();

	public void RegisterFloatPoint(FloatPoint floatPoint)
	{
		// There is no duplicate check, so a point registered twice applies its force twice.
		_floatPoints.Add(floatPoint);
	}

	/// <summary>
	/// Apply upward force and drag force to each registered float point
	/// </summary>
    private void ApplyForces()
    {
		foreach(var fp in _floatPoints)
		{
			Vector3 floatPos = fp.transform.position;
			float height = OceanMaster.HeightAtGlobalLoc(floatPos);
			
			if(floatPos.y <= height)
			{
				float heightBelowWater = (height - floatPos.y);
				// Lerp clamps its result, so with fpMaxDepth 2 a point 1 unit deep gets half force
				// and a point 2 or more units deep gets full force.
				float heightScalar = Mathf.Lerp(0,1,heightBelowWater/fpMaxDepth);
				Vector3 normalAtPoint = OceanMaster.NormalAtGlobalLoc(floatPos,height);
				
				Vector3 dragVector = fp.GetDragVector();
				
				rigidbody.AddForceAtPosition(normalAtPoint * upwardForce * heightScalar * fp.floatScalar + dragVector*dragScalar*fp.dragScalar,floatPos);	
			}

			// This runs for every point, whether submerged or not, so each point's stored last
			// position stays current.
			fp.UpdateLastPosition();
		}

    }

	void Start()
	{

	}
	
	void Update()
	{
	}
	
    void FixedUpdate()
    {
		ApplyForces();
    }
}
