/*
 * Builds an id-to-prefab lookup from the prefabs2 array at Awake, keyed by each prefab's Item id,
 * and answers GetPrefab queries from it.
 */
using UnityEngine;
using System.Collections.Generic;

public class PrefabRefTable : MonoBehaviour 
{

	[System.Serializable]
	public class PrefabReference
	{
		public GameObject prefab;
		public int id;
		
		public PrefabReference( GameObject prefab, int id )
		{
			this.prefab = prefab;
			this.id = id;
		}
	}

	public GameObject[] prefabs2;

	private Dictionary<int,GameObject> dictionary = new Dictionary<int, GameObject>();
	
	/// <summary>
	/// Returns null for an id that no registered prefab carries.
	/// </summary>
	public GameObject GetPrefab( int id )
	{
		if ( dictionary.ContainsKey(id) )
		{
			return dictionary[id];
		}

		return null;
	}
	
	void Awake()
	{
		// Prefabs without an Item component are skipped. On a duplicate id the first prefab stays
		// and the clash is logged.
		foreach ( GameObject prefab in prefabs2 )
		{
			Item item = prefab.GetComponent<Item>();
			if ( item )
			{
				if ( dictionary.ContainsKey(item.id) )
				{
					Debug.LogError("Reference table already has id: "+item.id+" "+item.name+" and "+dictionary[item.id].name);
				}
				else 
				{
					dictionary.Add(item.id,prefab);
				}
			}
		}
	}
}
