using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public static class Taxonomy {
	/// <summary>
	/// Returns the set of matching strings in s1 and s2.
	/// Uses the LINQ extension, see http://msdn.microsoft.com/en-us/library/bb397941.aspx for more details
	/// </summary>
	/// <param name="s1">First.</param>
	/// <param name="s2">Second.</param>
	public static IEnumerable<string> Intersect(IEnumerable<string> s1, IEnumerable<string> s2) {
		// Lazy: s2 is scanned once per element of s1 each time the result is enumerated, and
		// duplicates in s1 are kept.
		return s1.Where(s => s2.Contains(s));
	}

    /// <summary>
    /// Returns true if a string in s1 is present in s2
    /// </summary>
    /// <param name="s1"></param>
    /// <param name="s2"></param>
    /// <returns></returns>
    public static bool Intersects(IEnumerable<string> s1, IEnumerable<string> s2) {
        // Stops at the first match; an empty s1 returns false.
        foreach (string s in s1) {
            if (s2.Contains(s)) {
                return true;
            }
        }
        return false;
    }
}
