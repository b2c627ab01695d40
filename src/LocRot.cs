using UnityEngine;

/// <summary>
/// A chosen spawn point: location, and rotation as Euler angles in degrees. A class, so callers
/// can change the fields of an element while looping over a list or array of them.
/// </summary>
public class LocRot
{
	public Vector3 location;
	public Vector3 rotation;

	public LocRot()
	{
	}

	public LocRot(Vector3 location, Vector3 rotation)
	{
		this.location = location;
		this.rotation = rotation;
	}
}
