using UnityEngine;

/// <summary>
/// Rewards a trigger entry. When the conditions pass, it spawns itemPrefab, sets count as the stack
/// size if the item is stackable, and adds it to the inventory. It then shows successMessage, plays
/// the pickup sound and, if asked, removes its own collider.
/// </summary>
public class GiveItemOnTriggerEnter : Conditional
{

	public GameObject itemPrefab;
	public string successMessage;
	public bool destroyColliderOnEnter;
	[Range (0.0f, 1.0f)]
	public float chance = 0.1f;
	public string requiredTag = "Player";
	public int count = 1;


	
	public void OnTriggerEnter (Collider other)
	{
		if (CheckConditions (other)) {
			var itemGO = Instantiate (itemPrefab) as GameObject;
			var item = itemGO.GetComponent<Item> ();
			if (item) {
				if (item.isStackable) {
					item.stackSize = count;
				}
				Inventory.instance.AddItem (item);
				if (successMessage.Length > 0) {
					GUIMaster.ShowInfoText (successMessage);
				}
				SoundMaster.PlayPickupSound ();
				if (destroyColliderOnEnter) {
					Destroy (GetComponent<Collider> ());
				}
			} else {
				// A spawned prefab without an Item component is destroyed straight away, so
				// nothing stray is left behind.
				Destroy (itemGO);
			}
		} 
	}

	protected override bool CheckInternalConditions (object o)
	{
		// Random.value lies in 0 to 1, so chance 0.1 passes roughly one entry in ten, and chance 0
		// never passes. Only after the roll passes is the collider's tag compared with
		// requiredTag.
		if (Random.value < chance) {
			Collider other = o as Collider;
			if (other && other.CompareTag (requiredTag)) {
				print ("Internal conditions passed");
				return true;
			}
		}
		return false;
	}
}
