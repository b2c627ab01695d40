using System;
using System.Collections.Generic;

/// <summary>
/// A named ID list for CraftingSortTest.
/// </summary>
[Serializable]
public class CraftingSortTestObject
{
	public string name;
	public List<int> values = new List<int>();
}
