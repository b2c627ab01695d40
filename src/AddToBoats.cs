/*
 * Places this object's Item in the boat window's container, either at start or after loading
 * completes. It then destroys this component, so the add runs once.
 */
using UnityEngine;

public class AddToBoats : MonoBehaviour
{

	public bool waitForLoadComplete = true;


	void Start ()
	{
		if (waitForLoadComplete) {
			SaveMaster.instance.loadCompleteEvent += AddItem;
		} else {
			AddItem ();
		}
	}

	void AddItem ()
	{
		SaveMaster.instance.loadCompleteEvent -= AddItem;

		Item item = GetComponent<Item> ();
		if (item) {
			BoatWindow.instance.itemContainer.AddItem (item);
		}
		Destroy (this);
	}
}
