/*
 * A lootable container that remembers being looted. A saved entry makes it start unlocked with its
 * loot already generated, and any change to the container records that entry.
 */
using UnityEngine;

public class StaticLootableObject : LootableObject
{	
	public string saveKey;

	protected override void Start() 
	{
		// Must run first because base.Start assigns itemContainer.
		base.Start();

		if(string.IsNullOrEmpty(saveKey))
		{
			Debug.LogWarning(name + ": saveKey is null or empty. Set to name of transform. Set it manually to avoid potential overwrites on same-named items",this);
			saveKey = name;
		}

		if(StaticPositionalSaveMaster.instance.HasPosition(saveKey,transform.GetVirtualPosition()))
		{
			isLocked = false;
            // Prevents loot from being generated again when the container is opened.
            itemsGenerated = true;
		}

		itemContainer.onUpdateContainer.Register(OnLooted);
	}

	private void OnLooted()
	{
		Vector3 virtualPosition = transform.GetVirtualPosition();
		// Checked first so that repeated updates add the entry only once.
		if(!StaticPositionalSaveMaster.instance.HasPosition(saveKey,virtualPosition))
			StaticPositionalSaveMaster.instance.AddPosition(saveKey,virtualPosition);
	}
}
