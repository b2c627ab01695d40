// Stand-in for the Standard Assets script MouseLook: turns the object from the Mouse X/Mouse Y axes (yaw, and pitch clamped to minimumY..maximumY).
using System;
using UnityEngine;

public class MouseLook : MonoBehaviour
{
	public enum RotationAxes { MouseXAndY = 0, MouseX = 1, MouseY = 2 }
	public RotationAxes axes = RotationAxes.MouseXAndY;
	public float sensitivityX = 15f;
	public float sensitivityY = 15f;
	public float minimumX = -360f;
	public float maximumX = 360f;
	public float minimumY = -60f;
	public float maximumY = 60f;
	// The game's own addition: multiplies the Y input (-1 inverts it).
	public float inversionScalar = 1f;

	[NonSerialized] float _pitch;

	void Update()
	{
		float dx = Input.GetAxis("Mouse X") * sensitivityX;
		float dy = Input.GetAxis("Mouse Y") * sensitivityY * inversionScalar;
		if(axes == RotationAxes.MouseX) { transform.Rotate(0f, dx, 0f); return; }
		_pitch = Mathf.Clamp(_pitch + dy, minimumY, maximumY);
		float yaw = transform.localEulerAngles.y + (axes == RotationAxes.MouseXAndY ? dx : 0f);
		transform.localEulerAngles = new Vector3(-_pitch, yaw, 0f);
	}
}
