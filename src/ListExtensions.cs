/*
 * Picks a random list element, or default(T) when the list is empty; integer Range excludes Count,
 * keeping the index valid.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class ListExtensions
{
	public static T SelectRandom<T>(this List<T> list)
	{
		if (list.Count < 1)
		{ return default(T); }
		
		int index = UnityEngine.Random.Range(0, list.Count);
		return list[index];
	}
}
