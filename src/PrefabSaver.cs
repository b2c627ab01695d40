/*
 * Saves and restores every runtime instance of one prefab. Each instance's Savable registers
 * itself here. OnSave writes the instance count plus each instance's data under an indexed key.
 * OnLoad destroys the current instances, re-creates that many from the prefab and hands each one
 * its indexed key. The saver registers with SaveMaster in Awake, and SaveMaster drives the three
 * save calls.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SavablePrefabItem
{
	public SavablePrefabs savablePrefab;
	public GameObject prefabSaver;
}

public class PrefabSaver : MonoBehaviour, ISavable
{
	public GameObject prefab;

	public List<Savable> savableList;

	//called by the savable
	public void Register( Savable savable )
	{
		// Duplicate registrations are ignored, so each instance is saved once.
		if  ( !savableList.Contains(savable) )
		{
			savableList.Add( savable );
		}
	}
	
	public void UnRegister( Savable savable )
	{
		savableList.Remove( savable );
	}

	void Awake()
	{
		// The list must exist before any Savable calls Register.
		savableList = new List<Savable>{};
		SaveMaster.RegisterSavable(this);
	}

	public void OnSave( string prefix )
	{
		string name = prefab.name;

		// Example: with prefix "A", prefab "Crate" and two instances, this writes
		// "APrefabMasterCrateCount" = 2, and the instances use "APrefabMasterCrate0" and
		// "APrefabMasterCrate1".
		string subprefix = prefix+"PrefabMaster";
		PlayerPrefs.SetInt( subprefix+name+"Count", savableList.Count );
		for ( int i = 0; i < savableList.Count; i++ )
		{
			savableList[i].Save( subprefix+name+i.ToString() );
		}

	}

	public void OnLoad( string prefix )
	{
		string name = prefab.name;
		
		string subprefix = prefix+"PrefabMaster";
		GameObject instance;
		
		int count = 0;
		// Without a saved count, the existing instances are left alone and none are created.
		if ( PlayerPrefs.HasKey( subprefix+name+"Count" ) )
		{
			count = PlayerPrefs.GetInt( subprefix+name+"Count" );

			for ( int i = 0; i < savableList.Count; i++ )
			{
				if ( savableList[i] )
					Destroy( savableList[i].gameObject );
			}
			savableList.Clear();
		}

		for ( int i = 0; i < count; i++)
		{
			instance = VirtualPosition.InstantiateGlobal( prefab );
			Savable savable = instance.GetComponent<Savable>();
			// Links the new instance to this saver and to its own object before its data is read.
			savable.saver = this;
			savable.objToSave = savable.gameObject;

			savable.Load(subprefix+name+i.ToString());
		}
	}

	public void OnDeleteSave( string prefix )
	{
		string name = prefab.name;

		string subprefix = prefix+"PrefabMaster";

		PlayerPrefs.DeleteKey( subprefix+name+"Count" );

		// Walks the live instances, so indexes beyond the current count are left untouched.
		for ( int i = 0; i < savableList.Count; i++ )
		{
			savableList[i].DeleteSave( subprefix+name+i.ToString() );
		}
	}
}
