/// <summary>
/// Surface kinds. Default is zero, so an unset value reads as Default.
/// </summary>
public enum SurfaceType
{
	Default,
	Hard,
	Soft,
	Water,
	Meat,
	Wood
}
