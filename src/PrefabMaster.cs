using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Finds the PrefabSaver for each kind of savable prefab. Each prefabSaver is a live object in
/// the scene (for example a child of this one) holding a PrefabSaver whose prefab is that kind's
/// prefab; it registers itself with SaveMaster.
/// </summary>
public class PrefabMaster : MonoBehaviour
{
	public static PrefabMaster instance;

	public List<SavablePrefabItem> savablePrefabs;

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Null when no entry is listed for prefab.
	/// </summary>
	public PrefabSaver GetSaver(SavablePrefabs prefab)
	{
		foreach(SavablePrefabItem item in savablePrefabs)
		{
			if(item.savablePrefab == prefab)
			{
				return item.prefabSaver.GetComponent<PrefabSaver>();
			}
		}
		return null;
	}

	/// <summary>
	/// Saves the placed prefabs alone, at once, without a full game save.
	/// </summary>
	public void Save()
	{
		foreach(SavablePrefabItem item in savablePrefabs)
		{
			SaveMaster.Save(item.prefabSaver.GetComponent<PrefabSaver>());
		}
	}
}
