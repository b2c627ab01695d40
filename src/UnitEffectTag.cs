/// <summary>
/// Tags for unit effects; FireResistance is the only member and the default value.
/// </summary>
public enum UnitEffectTag
{
	FireResistance
}
