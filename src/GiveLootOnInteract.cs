/*
 * On interaction, asks the Lootable (assigned, or found on this object at Start) for loot and adds
 * each item to the inventory with a message. An empty array reports that nothing was found. The
 * pickup sound plays and this object is destroyed in every case.
 */
using UnityEngine;

public class GiveLootOnInteract : MonoBehaviour {

	public Lootable lootable;
	
	void Start()
	{
		if(!lootable)
		{
			lootable = GetComponent<Lootable>();
		}
	}
	
	public void OnInteract()
	{
		if(lootable)
		{
			Item[] loot = lootable.GenerateLootArray();
			
			if(loot.Length > 0)
			{
				foreach(Item item in loot)
				{
					Inventory.instance.AddItem(item);
					GUIMaster.ShowInfoText(item.title + " collected");
				}
			}
			else
			{
				GUIMaster.ShowInfoText("You found nothing of use");
			}
		}

		SoundMaster.PlayPickupSound();
		
		Destroy(gameObject);
	}
	
}
