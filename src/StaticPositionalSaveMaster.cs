using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Remembers, per key, the virtual positions of fixed world objects that have been used up
/// (collected, looted, a quest done there), so they stay used up when their island is built
/// again. Saved through SaveMaster with the rest of the game.
/// </summary>
public class StaticPositionalSaveMaster : MonoBehaviour, ISavable
{
	/// <summary>
	/// Positions closer than this count as the same place, so float rounding between runs does
	/// not lose a record.
	/// </summary>
	const float matchDistance = 0.1f;

	Dictionary<string, List<SimpleVector3>> _positions = new Dictionary<string, List<SimpleVector3>>();

	public bool HasPosition(string key, Vector3 virtualPosition)
	{
		List<SimpleVector3> positions;
		if(!_positions.TryGetValue(key, out positions))
		{
			return false;
		}
		foreach(SimpleVector3 p in positions)
		{
			if((new Vector3(p.x, p.y, p.z) - virtualPosition).sqrMagnitude < matchDistance * matchDistance)
			{
				return true;
			}
		}
		return false;
	}

	public void AddPosition(string key, Vector3 virtualPosition)
	{
		if(!_positions.ContainsKey(key))
		{
			_positions[key] = new List<SimpleVector3>();
		}
		_positions[key].Add(new SimpleVector3(virtualPosition.x, virtualPosition.y, virtualPosition.z));
	}

	public void OnSave(string prefix)
	{
		SaveSerializer.Save<Dictionary<string, List<SimpleVector3>>>(_positions, prefix + "StaticPositionalSaveMaster");
	}

	public void OnLoad(string prefix)
	{
		_positions = SaveSerializer.Load<Dictionary<string, List<SimpleVector3>>>(prefix + "StaticPositionalSaveMaster");
		if(_positions == null)
		{
			_positions = new Dictionary<string, List<SimpleVector3>>();
		}
	}

	public void OnDeleteSave(string prefix)
	{
		PlayerPrefs.DeleteKey(prefix + "StaticPositionalSaveMaster");
	}

	void Awake()
	{
		_instance = this;
		SaveMaster.RegisterSavable(this);
		// Made on first use after the save's first load has already run: load now, or the records
		// would be missing until the next load.
		int id = SaveMaster.currentSaveID;
		if(SaveMaster.instance && !SaveMaster.isLoading && SaveMaster.IsValidSaveID(id))
		{
			OnLoad(PlayerPrefs.GetString(id + "Prefix"));
		}
	}

	private static StaticPositionalSaveMaster _instance;
	public static StaticPositionalSaveMaster instance
	{
		get
		{
			if(_instance == null)
			{
				// Made on first use when the scene has none; its Awake registers it for saving.
				GameObject go = new GameObject("StaticPositionalSaveMaster");
				_instance = go.AddComponent<StaticPositionalSaveMaster>();
			}
			return _instance;
		}
	}
}
