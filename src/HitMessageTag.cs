/// <summary>
/// The kinds of damage a hit carries; each has a matching armour or resistance stat.
/// </summary>
public enum HitMessageTag
{
	Slash,
	Pierce,
	Pick,
	Axe,
	Blunt,
	Heat,
	Cold,
	Explosion,
	Poison
}
