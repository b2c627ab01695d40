/*
 * Sets a rigidbody's drag from its direction of travel while underwater, and uses a fixed airDrag
 * above the surface.
 */
using UnityEngine;

public class DragByRotation : MonoBehaviour
{
	public AnimationCurve dragAtDegrees = new AnimationCurve(new Keyframe(0,0.5f),new Keyframe(90f,7f), new Keyframe(180f,1f));
	[Range(0,1)]
	public float momentumInheritance = 1f;
	public float airDrag = 0.05f;
	
	void FixedUpdate()
	{
		if(!OceanMaster.IsLocUnderwater(transform.position))
		{
			rigidbody.drag = airDrag;
		}
		else
		{			
			// A value of 0 means moving at right angles to the right axis, and ±90 means sliding
			// straight along it, where the curve gives drag 7 rather than 0.5.
			float angleBetween  = Vector3.Angle(rigidbody.velocity,transform.right)-90;
			rigidbody.drag = dragAtDegrees.Evaluate(Mathf.Abs(angleBetween));
			// Pushes along the right axis, with the sign taken from the angle and the size scaled
			// by speed.
			rigidbody.AddForce(angleBetween*transform.right*momentumInheritance*rigidbody.velocity.magnitude);
		}
	}
}
