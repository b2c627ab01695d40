/*
 * Rotates the object with mouse movement while it is being interacted with. Horizontal mouse
 * motion spins it about its up axis and vertical motion about its right axis. When both axes are
 * enabled, a sticky counter picks one of the two at a time.
 */
using UnityEngine;

public class RotateWithMouse : LockOnInteractable
{
	public float rotationSpeed = 1f;
	public float maxMouseAxis = 2f;
	
	public bool invertY;
	public Space ySpace;
	public bool yAxis = true;
	private bool _yAxisSelected = true;
	
	public bool invertX;
	public bool xAxis;
	public Space xSpace;
	
	/// <summary>
	/// The counter stays within plus or minus axisStickyness and moves one step per frame toward
	/// the dominant mouse direction. For example, from 10 it takes 11 frames of mostly horizontal
	/// motion to reach -1 and select the y axis.
	/// </summary>
	public int axisStickyness = 10;
	private int _axisCount = 10;
	
	void Start()
	{
		// This is only the initial pick; when both axes are on, the counter decides from the first
		// update onward.
		if(xAxis) { _yAxisSelected = false;}
		if(yAxis) { _yAxisSelected = true;}
	}

	public override void OnInteractUpdate()
	{
		if(xAxis && yAxis)
		{ 
			if(Mathf.Abs(mouseDeltaX) > Mathf.Abs(mouseDeltaY))
			{
				_axisCount = Mathf.Clamp(_axisCount - 1, -axisStickyness, axisStickyness);
			}
			else if(Mathf.Abs(mouseDeltaX) < Mathf.Abs(mouseDeltaY))
			{
				_axisCount = Mathf.Clamp(_axisCount + 1, -axisStickyness, axisStickyness);
			}
			
			if(_axisCount >= 0)
			{
				_yAxisSelected = false;
			}
			else
			{
				_yAxisSelected = true;	
			}
		}
		 
		if(yAxis && _yAxisSelected)
		{
			float mult = invertY ? -1f : 1f;
			
			float deltaX = mult * mouseDeltaX;

			// The value is clamped before scaling, so a fast flick turns the object at most
			// maxMouseAxis times rotationSpeed degrees per frame.
			deltaX = Mathf.Clamp(deltaX, -maxMouseAxis, maxMouseAxis);
			
			transform.Rotate(Vector3.up * rotationSpeed * deltaX, ySpace);
		}
		
		if(xAxis && !_yAxisSelected)
		{
			float mult = invertX ? -1f : 1f;
			
			float deltaY = mult * mouseDeltaY;
						
			deltaY = Mathf.Clamp(deltaY, -maxMouseAxis, maxMouseAxis);
			
			transform.Rotate(Vector3.right * rotationSpeed * deltaY, xSpace);
		}
	}
}
