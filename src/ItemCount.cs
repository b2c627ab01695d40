using UnityEngine;
using System;

/// <summary>
/// An item prefab with a count, for giving, taking or requiring items.
/// </summary>
[Serializable]
public class ItemCount
{
	public GameObject itemPrefab;
	public int count = 1;
}
