/// <summary>
/// Four compass directions plus Any; North is zero, the default value.
/// </summary>
public enum WorldDirection
{
	North,
	South,
	East,
	West,
	Any
}
