/*
 * Remembers that an item was collected by its saveKey and virtual position, and removes the object
 * on load if already recorded.
 */
using UnityEngine;

public class StaticCollectable : MonoBehaviour
{	
	public string saveKey;

    private void Start()
    {
		// An empty key falls back to the object's name.
		if(string.IsNullOrEmpty(saveKey))
		{
			Debug.LogWarning(name + ": saveKey is null or empty. Set to name of transform. Set it manually to avoid potential overwrites on same-named items",this);
			saveKey = name;
		}

		if(StaticPositionalSaveMaster.instance.HasPosition(saveKey,transform.GetVirtualPosition()))
		{
			//already collected, destroy the game object
			Destroy(gameObject);
		}
    }

    public void OnInteract()
    {
 		// Only records the collection; this does not destroy the object.
 		StaticPositionalSaveMaster.instance.AddPosition(saveKey,transform.GetVirtualPosition());
    }
}
