using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Six save slots, and the saving and loading of everything registered as ISavable. The data of
/// a save lives in PlayerPrefs under a prefix made when the save is created; the slot keys are
/// "&lt;id&gt;Name", "&lt;id&gt;Seed", "&lt;id&gt;SeedString", "&lt;id&gt;Hardcore" and "&lt;id&gt;Prefix".
/// </summary>
public class SaveMaster : MonoBehaviour
{
	public const int saveSlots = 6;

	public static SaveMaster instance;

	/// <summary>
	/// True from the game scene's Awake until its first load is done, and during each load until the
	/// loaded items are in.
	/// </summary>
	public static bool isLoading;

	public PrefabRefTable itemReferenceTable;
	public bool isHardcore;
	public int gameSeed;
	public string gameSeedString = "";

	public event Action loadEvent;
	public event Action loadCompleteEvent;
	public event Action preSaveEvent;
	public event Action onSaveDeletedEvent;

	static List<ISavable> _savables = new List<ISavable>();

	/// <summary>
	/// The slot being played; kept in PlayerPrefs, so Continue finds it in the next run too.
	/// </summary>
	public static int currentSaveID
	{
		get { return PlayerPrefs.GetInt("CurrentSaveID", -1); }
		set { PlayerPrefs.SetInt("CurrentSaveID", value); }
	}

	static string prefix
	{
		get { return PlayerPrefs.GetString(currentSaveID + "Prefix"); }
	}

	public static bool IsValidSaveID(int id)
	{
		return id >= 0 && id < saveSlots && PlayerPrefs.HasKey(id + "Name");
	}

	/// <summary>
	/// The names of the first count slots; an empty slot has an empty name.
	/// </summary>
	public static string[] GetSaveNames(int count)
	{
		string[] names = new string[count];
		for(int i = 0; i < count; i++)
		{
			names[i] = IsValidSaveID(i) ? PlayerPrefs.GetString(i + "Name") : string.Empty;
		}
		return names;
	}

	/// <summary>
	/// Takes the first free slot and returns its id, or -1 when every slot is taken.
	/// </summary>
	public static int AddSave(NewSaveParams saveParams)
	{
		for(int id = 0; id < saveSlots; id++)
		{
			if(IsValidSaveID(id))
			{
				continue;
			}
			int created = PlayerPrefs.GetInt("SavesCreated") + 1;
			PlayerPrefs.SetInt("SavesCreated", created);
			PlayerPrefs.SetString(id + "Name", saveParams.name);
			PlayerPrefs.SetInt(id + "Seed", saveParams.seed);
			PlayerPrefs.SetString(id + "SeedString", saveParams.seedString);
			PlayerPrefs.SetInt(id + "Hardcore", saveParams.hardcore ? 1 : 0);
			PlayerPrefs.SetString(id + "Prefix", "Save" + created + "_");
			PlayerPrefs.Save();
			return id;
		}
		return -1;
	}

	public static void DeleteSave(int id)
	{
		if(!IsValidSaveID(id))
		{
			return;
		}
		string savePrefix = PlayerPrefs.GetString(id + "Prefix");
		foreach(ISavable savable in LiveSavables())
		{
			savable.OnDeleteSave(savePrefix);
		}
		foreach(string key in new[] { "Name", "Seed", "SeedString", "Hardcore", "Prefix" })
		{
			PlayerPrefs.DeleteKey(id + key);
		}
		if(currentSaveID == id)
		{
			currentSaveID = -1;
		}
		PlayerPrefs.Save();
		if(instance && instance.onSaveDeletedEvent != null)
		{
			instance.onSaveDeletedEvent();
		}
	}

	public static void ClearSaves()
	{
		for(int id = 0; id < saveSlots; id++)
		{
			DeleteSave(id);
		}
	}

	/// <summary>
	/// Called from Awake; destroyed savables are dropped when the list is next used.
	/// </summary>
	public static void RegisterSavable(ISavable savable)
	{
		if(!_savables.Contains(savable))
		{
			_savables.Add(savable);
		}
	}

	static List<ISavable> LiveSavables()
	{
		_savables.RemoveAll(s => s is UnityEngine.Object o && o == null);
		return new List<ISavable>(_savables);
	}

	public static void Save()
	{
		if(instance && instance.preSaveEvent != null)
		{
			instance.preSaveEvent();
		}
		foreach(ISavable savable in LiveSavables())
		{
			savable.OnSave(prefix);
		}
		PlayerPrefs.Save();
	}

	public static void Save(ISavable savable)
	{
		savable.OnSave(prefix);
		PlayerPrefs.Save();
	}

	public static void InitialLoad()
	{
		isLoading = true;
		if(instance && instance.loadEvent != null)
		{
			instance.loadEvent();
		}
		foreach(ISavable savable in LiveSavables())
		{
			savable.OnLoad(prefix);
		}
		if(instance)
		{
			instance.StartCoroutine(EndLoading());
		}
		else
		{
			isLoading = false;
		}
	}

	/// <summary>
	/// A frame after a load, once SavableItemContainer has added the loaded items and saves its
	/// changes again, the load is complete: what its listeners add is kept.
	/// </summary>
	static IEnumerator EndLoading()
	{
		yield return null;
		if(instance && instance.loadCompleteEvent != null)
		{
			instance.loadCompleteEvent();
		}
		isLoading = false;
	}

	void Awake()
	{
		instance = this;
		int id = currentSaveID;
		isHardcore = PlayerPrefs.GetInt(id + "Hardcore") == 1;
		gameSeed = PlayerPrefs.GetInt(id + "Seed");
		gameSeedString = PlayerPrefs.GetString(id + "SeedString");
		isLoading = IsValidSaveID(id);
	}

	/// <summary>
	/// Loads a frame after Start, once every Start has subscribed to the load events.
	/// </summary>
	IEnumerator Start()
	{
		yield return null;
		if(IsValidSaveID(currentSaveID))
		{
			InitialLoad();
		}
	}

	void OnDestroy()
	{
		if(instance == this)
		{
			instance = null;
		}
	}
}
