/*
 * Walks the children of this object and returns transforms that pass their conditions. A node is
 * entered only when every Condition on it passes for the parameter. A passing node with no
 * children is returned as a leaf.
 */
using UnityEngine;
using System.Collections.Generic;

public class ConditionTree : MonoBehaviour
{
	public Transform[] Traverse( object param )
	{
		List<Transform> leaves = new List<Transform>();

		for( int e=0; e<transform.childCount; e++ )
		{
			Traverse( transform.GetChild(e), leaves, param );
		}

		return leaves.ToArray();
	}

	public Transform[] Traverse()
	{
		return Traverse( null );
	}

	void Traverse( Transform t, List<Transform> leaves, object param )
	{
		var conditions = t.GetComponents<Condition>();

		if( conditions.Length > 0 )
		{
			bool allTrue = true;
			foreach(var c in conditions)
			{
				if( !c.CheckCondition(param) )
				{
					allTrue = false;
					break;
				}
			}
			
			if( allTrue )
			{
				if( t.childCount > 0 )
				{
					for( int e=0; e<t.childCount; e++ )
					{
						Traverse( t.GetChild(e), leaves, param );
					}
				}
				else
				{
					leaves.Add( t );
				}
			}
		}
		else 
		{
			// A node without conditions is returned as it is, and its children are not visited.
			leaves.Add( t );
		}
	}
}
