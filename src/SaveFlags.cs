/*
 * Holds game-wide progress state: a set of string flags, named integers and named integer sets,
 * reached through a lazily created singleton. SaveMaster persists all three through OnSave and
 * OnLoad via SaveSerializer. SaveInt and SaveIntToList also ask SaveMaster to save at once, while
 * flag changes wait for the next save. In Awake the component claims the singleton, registers
 * itself and loads the current save immediately if one is valid.
 */
using UnityEngine;
using System.Collections.Generic;

public class SaveFlags : MonoBehaviour, ISavable
{
	/// <summary>
	/// Behaves as a set, because AddFlag never adds a duplicate.
	/// </summary>
	private List<string> flags = new List<string>(){};
	private Dictionary<string,int> savedInts = new Dictionary<string, int>{};
	private Dictionary<string,List<int>> savedIntLists = new Dictionary<string, List<int>>{};

	public void AddFlag( string key )
	{
		if ( !flags.Contains( key ) )
		{
			flags.Add( key );
		}
	}

	public void RemoveFlag( string key )
	{
		flags.Remove(key);
	}

	public bool HasFlag( string key )
	{
		return flags.Contains( key );
	}

	public void SaveInt( string key, int val )
	{
		savedInts[key] = val;
		SaveMaster.Save(this);
	}

	/// <summary>
	/// A missing key reads as 0, so counters need no setup.
	/// </summary>
	public int GetInt( string key )
	{
		if ( savedInts.ContainsKey(key) )
		{
			return savedInts[key];
		}

		return 0;
	}

	public void IncreaseInt(string key, int amount )
	{
		// Example: with "kills" at 3, IncreaseInt("kills", 2) stores 5 and triggers a save. On a
		// new key it stores 2.
		SaveInt( key, GetInt( key ) + amount );
	}

	public void SaveIntToList( string key, int val )
	{
		if ( !savedIntLists.ContainsKey(key) )
		{
			savedIntLists[key] = new List<int>{};
		}

		// Values form a set per key. A repeated value neither changes the list nor triggers a
		// save.
		if ( !savedIntLists[key].Contains( val ) ) 
		{
			savedIntLists[key].Add( val );
			SaveMaster.Save(this);
		}
	}

	public bool ListContainsInt( string key, int val )
	{
		if ( savedIntLists.ContainsKey(key) && savedIntLists[key].Contains(val) )
		{
			return true;
		}

		return false;
	}

	public void OnSave( string prefix )
	{
		// The null checks log the problem and skip that collection instead of writing it.
		if ( flags != null )
		{
			SaveSerializer.Save<List<string>>( flags, prefix + "SaveFlags" );
		}
		else 
		{
			Debug.LogWarning("Saveflags's list was null when trying to save.", this );
		}

		if ( savedInts != null )
		{
			SaveSerializer.Save<Dictionary<string,int>>( savedInts, prefix+"SaveFlagsInts" );
		}
		else 
		{
			Debug.LogWarning("Saveflags's int dictionary was null when trying to save.", this );
		}

		if ( savedIntLists != null )
		{
			SaveSerializer.Save<Dictionary<string,List<int>>>( savedIntLists, prefix+"SaveFlagsIntLists" );
		}
	}

	public void OnLoad( string prefix )
	{
		// Each collection is replaced by the loaded one, or by an empty one when nothing was
		// stored, so all three are non-null afterwards.
		flags = SaveSerializer.Load<List<string>>( prefix+"SaveFlags" );
		if ( flags == null )
		{
			flags = new List<string> {};
		}
		savedInts = SaveSerializer.Load<Dictionary<string,int>>( prefix+"SaveFlagsInts" );
		if ( savedInts == null )
		{
			savedInts = new Dictionary<string, int> {};
		}

		savedIntLists = SaveSerializer.Load<Dictionary<string,List<int>>>( prefix+"SaveFlagsIntLists" );
		if ( savedIntLists == null )
		{
			savedIntLists = new Dictionary<string,List<int>>{};
		}

	}

	public void OnDeleteSave( string prefix )
	{
		// These keys match the ones OnSave passes to SaveSerializer.
		PlayerPrefs.DeleteKey( prefix+"SaveFlags" );
		PlayerPrefs.DeleteKey( prefix+"SaveFlagsInts" );
		PlayerPrefs.DeleteKey( prefix+"SaveFlagsIntLists" );
	}

	void Awake()
	{
		SaveFlags._instance = this;
		SaveMaster.RegisterSavable(this);
		// Read at once, so that a Start can check a flag before SaveMaster's first load.
		int id = SaveMaster.currentSaveID;
		if(SaveMaster.IsValidSaveID(id))
		{
			// The save's key prefix is stored as a string under the id followed by "Prefix". For
			// id 2 that is the key "2Prefix".
			OnLoad(PlayerPrefs.GetString(id + "Prefix"));
		}
	}

	private static SaveFlags _instance;
	public static SaveFlags instance
	{
		get
		{
			// When no instance exists yet, a new GameObject with this component is created. Its
			// Awake runs during AddComponent and sets _instance as well.
			if ( SaveFlags._instance == null )
			{
				GameObject go = new GameObject("SaveFlags");
				SaveFlags._instance = go.AddComponent<SaveFlags>();
			}
			return SaveFlags._instance;
		}
	}

}
