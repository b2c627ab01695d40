using System;
using System.Globalization;

/// <summary>
/// Three floats with public fields, for save data: unlike Vector3 it serializes as plain
/// {x, y, z}.
/// </summary>
[Serializable]
public class SimpleVector3
{
	public float x;
	public float y;
	public float z;

	public SimpleVector3()
	{
	}

	public SimpleVector3(float x, float y, float z)
	{
		this.x = x;
		this.y = y;
		this.z = z;
	}

	public override string ToString()
	{
		return string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2})", x, y, z);
	}
}
