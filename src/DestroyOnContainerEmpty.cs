using UnityEngine;

/// <summary>
/// Destroys this object delay seconds after its container becomes empty.
/// </summary>
public class DestroyOnContainerEmpty : MonoBehaviour
{

	public ItemContainer itemContainer;
	public float delay = 3.0f;


	void Start ()
	{
		if (!itemContainer) {
			itemContainer = GetComponent <ItemContainer> ();
		}

		itemContainer.onUpdateContainer.Register (OnUpdateContainer);
	}

	public void OnUpdateContainer ()
	{
		// Every update that finds the container empty schedules another destroy.
		if (itemContainer.items.Count < 1) {
			Invoke ("DestroyGO", delay);
		}
	}

	public void DestroyGO ()
	{
		// The loot window closes on the container it shows, as it does for a looted creature.
		if (LootWindow.instance) {
			LootWindow.instance.CloseThis (itemContainer);
		}
		Destroy (gameObject);
	}
}
