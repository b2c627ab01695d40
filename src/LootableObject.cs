using UnityEngine;
using System;

/// <summary>
/// Generates loot on first open, unlocks with a key item. Handles itemcontainer and sounds.
/// </summary>
public class LootableObject : Conditional
{
	public bool isLocked;
	public GameObject keyPrefab; //unlock the chest by interacting with a key instance matching <keyID> in players inventory
	public AudioClip unlockSound; //played on unlock
	public AudioClip openSound; //played on open
	public event Action unlockedEvent; //needed by animated chests, for example
	public string unlockMessage = "You unlock it";
	public string lockedMessage = "It is locked";
	public int keyID = -1; //Used to identify matching keys between containers, should be unique if keyPrefab is null

	protected ItemContainer itemContainer;
	protected Lootable lootable;
	
	protected bool itemsGenerated;

	/// <summary>
	/// Handle interaction
	/// </summary>
	public void OnInteract()
	{
		// A locked chest tries to unlock before the open check below, so a chest whose key is
		// present opens on the same interaction.
		if (isLocked && CheckConditions())
		{
			Unlock();
		}

		// This is checked again after Unlock because Unlock may have cleared isLocked.
		if (!isLocked)
		{
			//generate loot on first open
			if (!itemsGenerated)
			{ 
				// The flag is set before generating, so loot is rolled once per object for its
				// whole lifetime, not once per opening.
				itemsGenerated = true;
				lootable.GenerateLoot();
			}

			//play open sound
			if (audio && !audio.isPlaying && openSound)
			{
				audio.clip = openSound;
				audio.Play();
			}
			//open container window
            LootWindow.instance.Open(itemContainer);
		}
		else
		{
			GUIMaster.ShowInfoText(lockedMessage);
		}
	}

	protected override void Start()
	{
		base.Start();
        itemContainer = GetComponentInChildren<ItemContainer>();
        lootable = GetComponentInChildren<Lootable>();
		// Every child interactable forwards its interaction here, so the chest can be opened from
		// any of its parts.
		WorldInteractable[] interactables = GetComponentsInChildren<WorldInteractable>();
		foreach (WorldInteractable interactable in interactables)
		{
			interactable.interactEvent += OnInteract;
		}

		// The added key condition is one of the conditions that CheckConditions evaluates before
		// Unlock is tried.
		if (keyPrefab!=null) //add condition for unlocking with an item in the player inventory
		{
			HaveItemCondition keyCondition = gameObject.AddComponent<HaveItemCondition>();
			keyCondition.itemPrefab = keyPrefab;
		}
	}

	private void Unlock() //talk to the local inventory to check for that key we need
	{
		// A negative keyID (the default is -1) means no key item can ever unlock this object.
		if (isLocked && keyID >=0)
		{
			Item key = Inventory.instance.GetItemWithID(keyID);
			if (key)
			{
                // One key is consumed per unlock.
                Inventory.instance.RemoveItem(key, 1);
				GUIMaster.ShowInfoText(unlockMessage);
				isLocked = false;

				//give a chance to unlock at this point (through exterior means, such as animation)
				if (unlockedEvent != null)
					unlockedEvent();

				if (unlockSound && audio)
				{
					audio.clip = unlockSound;
					audio.Play();
				}
            }
		}
	}

}
