/// <summary>
/// What kind of sound an AIHearing listener heard. Default is zero, so unassigned fields resolve to
/// it.
/// </summary>
public enum AISoundType
{
	Default,
	IndirectThreat
}
