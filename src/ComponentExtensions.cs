/*
 * Component lookups across a hierarchy. The first finds the first match walking up from the
 * component's own transform to the root. The second collects all matches on that chain, nearest
 * first. The third collects every match on the parent's children except the calling component
 * itself.
 */
using UnityEngine;
using System.Collections.Generic;

public static class ComponentExtensions
{
	public static T GetComponentInAncestors<T>(this Component component) where T : Component
	{
		for (Transform t = component.transform; t; t = t.parent) 
		{
			var match = t.GetComponent<T>();

			if (match)
				return match;
		}

		return null;
	}

	public static T[] GetComponentsInAncestors<T>( this Component component ) where T : Component
	{
		Transform t = component.transform;
		List<T> list = new List<T>();
		for (; t; t = t.parent) 
		{
			var matches = t.GetComponents<T>();
			list.AddRange( matches );
		}
		
		return list.ToArray();
	}

	public static T[] GetBrotherComponents<T>(this Component component) where T : Component
	{
		List<T> list = new List<T>();
		
		// A root object has no parent, so the result is an empty array.
		if( component.transform.parent )
		{
			foreach( Transform sibling in component.transform.parent )
			{
				var comps = sibling.GetComponents<T>();

				foreach( var c in comps )
				{
					if( c != component )
					{
						list.Add(c);
					}
				}
			}
		}
		
		return list.ToArray();
	}
}
