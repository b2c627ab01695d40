/// <summary>
/// Two scaling modes: Linear, which is zero and the default, and Spherical.
/// </summary>
public enum ScaleType
{
	Linear,
	Spherical
}
