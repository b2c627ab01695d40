using System;
using System.Collections.Generic;

/// <summary>
/// A group of possible loot: with probability chance, count items are picked from items, each by
/// its weight.
/// </summary>
[Serializable]
public class LootGroup
{
	public float chance = 1f;
	public int count = 1;
	public List<LootItem> items = new List<LootItem>();
}
