/// <summary>
/// Rarity tiers from Common to Legendary, implicitly numbered zero to four.
/// </summary>
public enum ItemRarity
{
	Common,
	Uncommon,
	Rare,
	Epic,
	Legendary
}
