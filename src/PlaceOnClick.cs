/*
 * Spawns the prefab on click; if it has a PlacableObject, placement projection starts and the
 * mouse is locked until placement ends. A successful placement consumes one of this item from the
 * inventory and parents the object under VirtualPosition; a failed one destroys the object.
 */
using UnityEngine;

public class PlaceOnClick : ItemClickEffect
{
    public GameObject prefab;

    protected GameObject prefabInstance;
    protected bool _placing;

    protected override bool CheckInternalConditions(object o) {

        // _placing stops a second click from spawning another instance while a placement is still
        // under way.
        if (base.CheckInternalConditions(o) && !_placing) {
            return true;
        }

        return false;
    }

    protected override void OnApply() {

        prefabInstance = Instantiate(prefab) as GameObject;

        PlacableObject place = prefabInstance.GetComponent<PlacableObject>();

        if (place) {
            PlayerWorldInteraction.NotifyOfLongInteraction();
            place.StartProjecting();

            place.donePlacingEvent += OnPlacement;
            _placing = true;

            MouseMaster.LockMouse();
        }
    }

    protected virtual void OnPlacement(bool successful) {
        _placing = false;

        if(successful) {
            Inventory.instance.RemoveItem(gameObject.GetComponent<Item>(), 1);
            prefabInstance.transform.parent = VirtualPosition.instance.transform;
        }
        else {
            Destroy(prefabInstance);
        }

        prefabInstance = null;
    }
}
