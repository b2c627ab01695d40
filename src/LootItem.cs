using UnityEngine;
using System;

/// <summary>
/// A prefab with a relative weight of being picked, and the stack size range it drops with.
/// </summary>
[Serializable]
public class LootItem
{
	public GameObject prefab;
	public float chance = 1f;
	public int minStackSize = 1;
	public int maxStackSize = 1;
}
