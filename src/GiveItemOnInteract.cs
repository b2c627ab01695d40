/*
 * On interaction, spawns itemPrefab, adds its Item to the inventory with an info message, can play
 * the pickup sound, and destroys this object whether or not an item was given.
 */
using UnityEngine;

public class GiveItemOnInteract : MonoBehaviour 
{
	public GameObject itemPrefab;

	public bool playPickupSound = true;

	private void OnInteract()
	{
		if(itemPrefab)
		{
			GameObject itemObject = Instantiate(itemPrefab) as GameObject;

			Item item = itemObject.GetComponent<Item>();

			if(item)
			{
				Inventory.instance.AddItem(item);

				GUIMaster.ShowInfoText(item.title + " collected");
			}
		}

		if(playPickupSound)
		{
			SoundMaster.PlayPickupSound();
		}

		Destroy(gameObject);
	}
}
